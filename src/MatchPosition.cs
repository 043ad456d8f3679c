using UnityEngine;

public class MatchPosition : MonoBehaviour
{
	public Transform targetTransform;
	public Vector3 offset;
	private Transform thisTransform;
	
	// Use this for initialization
	void Start ()
	{
		thisTransform = transform;
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		thisTransform.position = targetTransform.position + offset;
	}
}
