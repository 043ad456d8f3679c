using UnityEngine;

public class SelectedBallRotate : MonoBehaviour {
	
	public GameObject	ball;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (ball != null)
		{
			// Scaled by deltaTime so the spin speed doesn't depend on frame rate.
			ball.transform.Rotate((Vector3.down + Vector3.right) * Time.deltaTime * 150);
		}
	}
}
