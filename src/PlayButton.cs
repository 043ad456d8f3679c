using UnityEngine;
using System.Collections;

public class PlayButton : MonoBehaviour {
	
	public SpriteText		loading;
	public string			backPanelName = string.Empty;	
	public string			scene = string.Empty;

	private SpriteBase		playButton;
	public SpriteBase		fadeImage;
	
	// Use this for initialization
	void Start () {
		playButton = (SpriteBase)gameObject.GetComponent("SpriteBase");
	}
	
	// waits a frame just to make sure everything on the main menu is complete
	void StartLoad()
	{
		// be sure to save this in-case they quite out of the level, and then want to go back to this
		AdController.HideAd();
		// SetMainMenuPanel reads this key to reopen the main menu on the same theme.
		PlayerPrefs.SetString("theme", backPanelName);
		
		playButton.Hide(true);
		loading.Hide(false);
		fadeImage.Hide(false);
		
		StartCoroutine(DoSceneLoad());
	}
	
	IEnumerator DoSceneLoad()
	{
		// wait until they're all in existance!
		yield return 2;
		
		// The selected LevelSelectRadio sets scene to its own object name.
		Application.LoadLevel(scene);
	}
}
