/*
 * Stores this object's Camera field of view at start, and the end-of-track camera blends to it.
 */
using UnityEngine;

public class GameOverPosition : MonoBehaviour
{
	private Camera gameOverCam;
	[HideInInspector]
	public float gameOverfieldOfView;

	void Start ()
	{
		gameOverCam = (Camera)gameObject.GetComponent ("Camera");
		gameOverfieldOfView = gameOverCam.fieldOfView;
	}
}
