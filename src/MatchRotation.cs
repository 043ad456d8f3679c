using UnityEngine;

public class MatchRotation : MonoBehaviour
{
	public Transform targetTransform;
	private Transform thisTransform;
	
	// Use this for initialization
	void Start ()
	{
		thisTransform = transform;
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		thisTransform.rotation = targetTransform.rotation;
	}
}
