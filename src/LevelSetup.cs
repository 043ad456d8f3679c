/*
 * Applies per-level rendering settings at start. It can disable the background camera and clear to
 * a solid color, sets the background color, passes the fog, skybox and music settings to
 * SceneBase, and sets the main camera's clip planes.
 */
using UnityEngine;

public class LevelSetup : MonoBehaviour
{
	public Texture2D skyboxTexture;
	public AudioClip music;
	public GameObject backgroundCamera;
	public bool fogOn = true;
	/// <summary>
	/// The color components are 0..255 values scaled to the 0..1 range Color expects.
	/// </summary>
	public Color fogColor = new Color (127 / 255f, 196 / 255f, 228 / 255f);
	public float fogDensity = .1f;
	public float nearClip = .3f;
	public float farClip = 115f;
	public float skyboxYPosition = 160f;
	public bool needsBackgroundCamera = true;
	public Color backCameraColor = Color.black;

	// Use this for initialization
	void Start ()
	{
		if (!needsBackgroundCamera)
		{
			Camera.main.clearFlags = CameraClearFlags.Color;
			backgroundCamera.SetActive (false);
		}

		Camera.main.backgroundColor = backCameraColor;
		// Fog is always passed to SceneBase as off, whatever the inspector value is.
		fogOn = false;	// cant remove bumpers...
		SceneBase.instance.SetLevel (fogOn, fogColor, fogDensity, skyboxTexture, music, skyboxYPosition);

		Camera.main.nearClipPlane = nearClip;
		Camera.main.farClipPlane = farClip;
	}
}
