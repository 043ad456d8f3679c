using UnityEngine;

/// <summary>
/// Holds one SpriteText reference set in the Inspector and does no other work.
/// </summary>
public class HelpText : MonoBehaviour {
	
	public SpriteText helpText;
	
	void Start () {
	
	}
	
}
