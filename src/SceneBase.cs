/*
 * Sets up and drives a level scene. Awake registers the first instance as the singleton and loads
 * a HUD sized for the screen, plus optional test overlays. Start places the ball and camera at the
 * start section, then runs a countdown that activates the ball and starts music. Pause, resume,
 * restart and quit change Time.timeScale, broadcast to this object's and the HUD's hierarchies, or
 * reload scenes.
 */
using UnityEngine;
using System.Collections;

public class SceneBase : MonoBehaviour
{
		public static SceneBase instance;
		public Renderer skyboxObject;
		public GameObject musicObject;
		public GameObject beepSoundPrefab;
		public GameObject goSoundPrefab;
	
		private bool isPaused = false;
	
		[HideInInspector]
		public GameObject hudObject;
		public bool showTestAppName = false;
		public GameObject testAppName;
		public bool showTestFrameRate = false;
		public GameObject testFrame;
	
	
		public Section startSection;
		
	
		private float origVolume;
		
		void Awake()
			{
				if (!instance) {
						instance = this;
					}

				InputControl.SetPlatform();
				// Time.timeScale survives scene loads, so a level quit or restarted while paused
				// would otherwise start frozen.
				Time.timeScale = 1;
				GameObject go = new GameObject ("AttachmentRoot");
				go.AddComponent("AttachmentRoot");
			
			
				// Any screen size other than "small" gets the medium HUD.
				if (InputControl.GetScreenSize() == "small")
					{
						hudObject = (GameObject) Instantiate(Resources.Load("HudSmall"));
					}
				else
					{
						hudObject = (GameObject) Instantiate(Resources.Load("HudMed"));
					}
			
				if (showTestAppName)
					{
						Instantiate(testAppName);
					}
			
				if (showTestFrameRate)
					{
						Instantiate(testFrame);
					}
			}
	
public void SetLevel(bool fogOn, Color fogColor, float fogDensity, Texture2D skyboxTexture, AudioClip music, float skyboxYPosition) 
			{
				skyboxObject.renderer.material.mainTexture = skyboxTexture;
				RenderSettings.fog = fogOn;
				RenderSettings.fogColor = fogColor;
				RenderSettings.fogDensity = fogDensity;
				musicObject.audio.clip = music;
				Vector3 skyPos = skyboxObject.transform.localPosition;
				skyPos.y = skyboxYPosition;
				skyboxObject.transform.localPosition = skyPos;
				// Setting a level also resets the section counter to the first section.
				SectionManager.currentSection = 0;
			}
	
		void Start ()
			{
				if (startSection)
					{
	
				// Set the ball position
				Vector3 ballPosition = startSection.restartLocation.position;
				// Lifting the ball by its sphere collider radius above the sampled terrain height
				// rests its lowest point on the ground when the collider is centred and unscaled.
				float lowestBallPoint = ((SphereCollider)BowlingBall.instance.collider).radius;
				Vector3 newBallPosition = new Vector3(ballPosition.x,LevelTerrain.SampleHeight(ballPosition) + lowestBallPoint,ballPosition.z);
				BowlingBall.instance.transform.position = newBallPosition;
				// Set the camera position 	
						
				Camera.main.transform.position = startSection.restartCameraLocation.position;
		Camera.main.transform.rotation = startSection.restartCameraLocation.rotation;
				}
		
				StartCoroutine("StartCountdown");
			}
		
		IEnumerator StartCountdown ()
			{
				// Waits frame by frame until Countdown.instance.guiCalled turns true.
				while (!Countdown.instance.guiCalled)
					{
						yield return 0;
					}

				// Counts 3, 2 and 1, each with a beep and a one-second wait, then shows 0 with the
				// go sound and no wait. The ball therefore activates about three seconds after the
				// countdown GUI is ready.
				for (int i = 3; i >= 0; i--)
					{
						Countdown.instance.UpdateCounter(i);
						
						if (i == 0)
							{
								Instantiate(goSoundPrefab, Camera.main.transform.position, Quaternion.identity);
							}
						else
							{
								Instantiate(beepSoundPrefab, Camera.main.transform.position, Quaternion.identity);
								yield return new WaitForSeconds(1.0f);
							}
					}
				BowlingBall.instance.BallActive(true);	
				// Yielding a non-null value such as 2 just waits one frame.
				yield return 2;
				PlayMusic(true);
				yield return new WaitForSeconds(1.0f);
				Destroy(Countdown.instance.gameObject);
			}
	
		public void PauseResumeButtonPressed ()
			{
				if (isPaused)
					{
						ResumeGame();
					}
				else
					{
						PauseGame();
					}
			}
	
		public void QuitLevel ()
			{
				Application.LoadLevel(0);
			}

		public void PauseGame()
			{
				isPaused = true;
				gameObject.BroadcastMessage("PauseGameBroadcast");
				hudObject.BroadcastMessage("PauseGameBroadcast");
				// At timeScale 0, WaitForSeconds waits in this object's coroutines stall until
				// resume.
				Time.timeScale = 0;
				PlayMusic(false);
			}
	
		public void ResumeGame()
			{
				isPaused = false;
				Time.timeScale = 1;	
				PlayMusic(true);
				gameObject.BroadcastMessage("ResumeGameBroadcast");
				hudObject.BroadcastMessage("ResumeGameBroadcast");			
			}
	
		public void RestartGame()
			{
				StartCoroutine("DoRestart");
			}

		IEnumerator DoRestart()
			{
				// The reload happens one frame after the request.
				yield return 0;
				Application.LoadLevel(Application.loadedLevel);
			}				

		public void PlayMusic (bool play)
			{
				// Stopping needs only an audio source, but playing also needs
				// SoundManager.GetMusic to be true.
				if (musicObject.audio)
					{
						if (play)
							{
								if (SoundManager.GetMusic())
									{
										musicObject.audio.Play();
									}
							}
						else
							{
								musicObject.audio.Stop();
							}
					}
			}
	
		public void LowMusicVolume(bool low)
			{
				if (low)
					{
						// Passing true saves the current volume and cuts it to 40 percent, so 0.5
						// becomes 0.2. Passing false restores the last saved value.
						origVolume = musicObject.audio.volume;
						musicObject.audio.volume = origVolume * 0.4f;
					}
				else
					{
						musicObject.audio.volume = origVolume;	
					}
			
			}
	

}
