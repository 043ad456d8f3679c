/*
 * Plays Level1 through the test engine and checks the in-game rules: the countdown and its sounds,
 * the HUD chosen by screen size, steering by keys, tilt and touch, jumping, deaths and respawns,
 * pause, restart and quit, and the small overlay and helper components. Each test builds on the
 * fresh engine that the GameTest constructor sets up. It seeds PlayerPrefs, Screen or Input before
 * loading, then advances time with Engine.Step, Engine.Run or Scenes.Run and reads positions,
 * prefs and which objects exist. Extra objects are made inside Engine.Build, and trigger messages
 * are sent by hand through Send where the ball is not rolled into them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	static Rigidbody Ball { get { return BowlingBall.instance.rigidbody; } }
	/// <summary>
	/// Death hides the ball by turning off its BallMesh renderer, so tests wait on this to see a
	/// respawn finish.
	/// </summary>
	static bool Shown { get { return BowlingBall.instance.GetComponentInChildren<BallMesh>().renderer.enabled; } }
	/// <summary>
	/// Steps one frame at a time until done holds and gives up silently after 300 frames (10 s at
	/// the 1/30 s step the tests' numbers assume); a condition that never comes true is caught by
	/// the assertions after the call, not here.
	/// </summary>
	static void Until(System.Func<bool> done) { for (int i = 0; i < 300 && !done(); i++) Scenes.Run(Engine.frameStep); }
	/// <summary>
	/// GameObject's bool conversion makes a missing object read as not playing instead of throwing
	/// on go.audio.
	/// </summary>
	static bool Playing(string name) { GameObject go = GameObject.Find(name); return go && go.audio.isPlaying; }

	// Loads the level and runs the countdown until the ball is live at the start of the track.
	static void Play()
	{
		Engine.Load("Level1");
		Until(() => !Ball.isKinematic);
	}

	/// <summary>
	/// Builds a 20 by 2 by 1 trigger box at depth z, centred 0.5 up so that its top is at 1.5, and
	/// returns its component for Send. The method reads t after Build returns, so Build must run
	/// the action before then.
	/// </summary>
	static T Trigger<T>(string name, float z) where T : Component
	{
		T t = null;
		Engine.Build(() => t = Scenes.Trigger<T>(name, z, new Vector3(20, 2, 1), 0.5f));
		return t;
	}

	[Fact]
	public void TheLevelCountsDownThenTheBallRollsWithMusic()
	{
		Engine.Load("Level1");
		Engine.Step();
		Assert.NotNull(GameObject.Find("HudMed"));
		Assert.Equal(115, Camera.main.farClipPlane);
		// Section0's restart point (0, 1, 0) dropped onto the track top (y 0), plus the ball's radius
		Near(new Vector3(0, 0.5f, 0), Ball.transform.position);
		// Read after the first frame and before any running, so it is where the countdown is
		// watched from, not where the camera follows the ball.
		Vector3 camera = Camera.main.transform.position;
		Countdown countdown = Countdown.instance;
		// The log starts with the "3" shown at load. It gains a word when the visible countdown
		// sprite changes, when the ball first goes live, when each sound object first plays and
		// when the music starts. Sound names are lowercased, so the Go sprite and the go sound
		// differ only in case. The loop stops on music or after 150 frames.
		string last = "3", log = last + " ";
		bool live = false, music = false;
		HashSet<GameObject> heard = new HashSet<GameObject>();
		for (int i = 0; i < 150 && !music; i++)
		{
			Scenes.Run(Engine.frameStep);
			string now = countdown.countdown.First(s => !s.IsHidden()).name;
			if (now != last) log += (last = now) + " ";
			if (!live && (live = !Ball.isKinematic)) log += "live ";
			foreach (SoundFXPrefab s in Object.FindObjectsOfType(typeof(SoundFXPrefab)))
				if (s.audio.isPlaying && heard.Add(s.gameObject)) log += s.name.ToLower() + " ";
			if (!music && (music = Playing("Music"))) log += "music ";
		}
		Assert.Equal("3 beep 2 beep 1 beep Go live go music ", log);
		// one frame of rolling, speeding up by 12 a second
		Assert.Equal(12f / 30, Ball.velocity.z, 3);
		// the countdown is watched from the start section's camera point
		Near(new Vector3(0, 3, -6), camera);
	}

	[Fact]
	public void TheHudFitsTheScreenAndTheChosenBallIsShown()
	{
		// 480 x 320 is the largest small screen
		Screen.width = 480;
		Screen.height = 320;
		PlayerPrefs.SetString("ballprefab", "Ball_blue");
		Engine.Load("Level1");
		Assert.NotNull(GameObject.Find("HudSmall"));
		Assert.Null(GameObject.Find("HudMed"));
		Assert.Equal("Ball_blue", BowlingBall.instance.GetComponentInChildren<BallMesh>().name);
		// One pixel wider than the small size switches to the medium HUD, and with prefs cleared
		// the ball falls back to Ball_red.
		Screen.width = 481;
		PlayerPrefs.DeleteAll();
		Engine.Load("Level1");
		Assert.NotNull(GameObject.Find("HudMed"));
		Assert.Null(GameObject.Find("HudSmall"));
		Assert.Equal("Ball_red", BowlingBall.instance.GetComponentInChildren<BallMesh>().name);
	}

	[Fact]
	public void MusicSwitchedOffStaysOffAfterTheCountdownAndOnResume()
	{
		// A pmusic of 0 is the saved switch-off; both the countdown's music start and Resume are
		// checked against it.
		PlayerPrefs.SetInt("pmusic", 0);
		Play();
		Scenes.Run(0.2f);
		Assert.False(Playing("Music"));
		Tap("PauseButton");
		Tap("ResumeButton");
		Assert.False(Playing("Music"));
	}

	[Fact]
	public void TheBallSteersWithTheKeysAndJumpsWithTheButton()
	{
		Play();
		Input.axes["Horizontal"] = 1;
		// This holds the axis at 1 for 15 frames of 1/30 s, and speed rises by 4/3 each frame.
		// Frames 1 to 5 cover (4+8+12+16+20)/3/30 = 2/3, and frames 6 to 15, at 8, cover 8/3. That
		// gives the asserted 10/3 rather than the 3.2 of smooth motion.
		Scenes.Run(0.5f);
		// up to steer speed 8 at 40 a second (0.2 s), then at 8 for the rest of half a second
		Assert.Equal(10f / 3, Ball.transform.position.x, 2);
		// the camera follows in LateUpdate, before the body moves this frame, at the offset the level placed it:
		// the camera point (0, 3, -6) less the ball resting at 0.5
		Near(Ball.transform.position - Ball.velocity * Engine.frameStep + new Vector3(0, 2.5f, -6), Camera.main.transform.position);
		// The speed is checked straight after the tap with no frame between, so the button sets
		// the velocity itself, not a later update.
		Tap("JumpButton");
		Assert.Equal(8, Ball.velocity.y);
		Scenes.Run(0.2f);
		Assert.True(Ball.transform.position.y > 1.5f);
		Assert.True(Playing("JumpSound"));
	}

	[Fact]
	public void TiltAndTouchSteerByTheSavedCalibration()
	{
		Application.platform = RuntimePlatform.IPhonePlayer;
		PlayerPrefs.SetFloat("inputcal", 2);
		Input.acceleration = new Vector3(0, -0.25f, 0);
		// the menu's settings panel reads the saved calibration; a tilt of 0.25 x 2 steers at half of 8, and half as quickly
		Engine.Load("MainMenu");
		Engine.Step();
		Play();
		// Tilt 0.25 × calibration 2 is 0.5 of full steer, so top speed 4 is reached at 20 a
		// second; every frame term of the key test halves, and 10/3 becomes 5/3.
		Scenes.Run(0.5f);
		Assert.Equal(5f / 3, Ball.transform.position.x, 2);

		PlayerPrefs.SetInt("useTiltControl", 1);
		PlayerPrefs.SetFloat("tchInputcal", 0.5f);
		// with touch chosen the phone's tilt is not read: no finger, no steering
		Engine.Load("MainMenu");
		Engine.Step();
		// Play reloads Level1, so the ball starts again from x 0 for the touch mode.
		Play();
		Scenes.Run(0.5f);
		Assert.Equal(0, Ball.transform.position.x);
		Input.touches = new[] { new Touch { position = new Vector2(Screen.width * 0.75f, 0) } };
		// a touch at 3/4 of the width is 0.5 of full steer, times the touch calibration 0.5
		Scenes.Run(0.5f);
		// 0.5 × 0.5 is a quarter of full steer, so the ball ends at a quarter of the key test's
		// 10/3.
		Assert.Equal(5f / 6, Ball.transform.position.x, 2);
	}

	[Fact]
	public void JumpingNeedsALiveBallOnTheGround()
	{
		Engine.Load("Level1");
		// One second in, the countdown is still running (the ball goes live only after Go), so the
		// tap must give no jump and no JumpSound object.
		Scenes.Run(1);
		Tap("JumpButton");
		Assert.Null(GameObject.Find("JumpSound"));
		Until(() => !Ball.isKinematic);
		Tap("JumpButton");
		Scenes.Run(0.1f);
		float up = Ball.velocity.y;
		// After 0.1 s the ball is in the air; a second tap there must leave the upward speed as it
		// was and add no second JumpSound.
		Tap("JumpButton");
		Assert.Equal(up, Ball.velocity.y);
		Assert.Single(Object.FindObjectsOfType(typeof(SoundFXPrefab)), s => s.name == "JumpSound");
	}

	[Fact]
	public void TheJumpButtonSitsOnTheSavedSide()
	{
		Engine.Load("Level1");
		Engine.Step();
		// With no jumpOnRight key, GetInt gives 0, and the button takes the default x of 200; a
		// frame is stepped after each load before localPosition is read.
		Assert.Equal(200, Find<Transform>("JumpButton").localPosition.x);
		PlayerPrefs.SetInt("jumpOnRight", 1);
		Engine.Load("Level1");
		Engine.Step();
		Assert.Equal(-200, Find<Transform>("JumpButton").localPosition.x);
	}

	[Fact]
	public void ADeathTriggerRespawnsTheBallAtTheSectionStart()
	{
		Play();
		// The trigger sits at z 5 ahead of the restart point. From rest, gaining 0.4 each frame,
		// the ball covers 0.4 × 27 × 28 / 2 / 30 ≈ 5.0 in 27 frames, so one second of running
		// carries it into the trigger without Send.
		Trigger<DeathTrigger>("Death", 5);
		Scenes.Run(1);
		Assert.False(Shown);
		Assert.True(Ball.isKinematic);
		Until(() => Shown);
		Assert.Equal(-20, ScoreManager.instance.scorePenalty);
		Near(new Vector3(0, 0.5f, 0), Ball.transform.position);
		Near(new Vector3(0, 3, -6), Camera.main.transform.position);
		Until(() => !Ball.isKinematic);
		// Fifteen frames at speeds of 0.4, 0.8 … 6 give 0.4 × 120 / 30 = 1.6, not the 1.5 of
		// smooth motion.
		Scenes.Run(0.5f);
		// from rest, speeding up by 12 a second for half a second
		Assert.Equal(1.6f, Ball.transform.position.z, 2);
	}

	[Fact]
	public void WaterSplashesAtItsSurfaceAndDropsWhatRodeAlong()
	{
		Play();
		// The copter is parented under AttachmentRoot, so it rides with the ball and the splash
		// has to deal with it.
		GameObject copter = Scenes.Obj("Copter", AttachmentRoot.instance);
		// The water at z 30 is beyond anything the ball reaches in this test, so entry is sent
		// directly.
		Send(Trigger<WaterTrigger>("Water", 30), "OnTriggerEnter");
		Engine.Step();
		GameObject splash = GameObject.Find("Splash");
		Assert.True(splash.audio.isPlaying);
		// the water's top: its centre 0.5 plus half its height 2
		Assert.Equal(1.5f, splash.transform.position.y);
		Assert.False(copter.activeSelf);
		Until(() => Shown);
		// The copter is deactivated at the splash and destroyed by the respawn; Unity's null
		// comparison makes a destroyed object read as false.
		Assert.False(copter);
		Assert.Equal(-20, ScoreManager.instance.scorePenalty);
		Near(new Vector3(0, 0.5f, 0), Ball.transform.position);
		Until(() => !Ball.isKinematic);
	}

	[Fact]
	public void RespawnHidesPassedSectionsAndRebuildsFromTheCurrentOneOn()
	{
		Play();
		// The barrel is registered as a prefab so that each RespawnObject can rebuild it.
		GameObject barrel = Engine.Prefab(Scenes.Obj("Barrel"));
		Engine.Build(() =>
		{
			for (int s = 1; s <= 2; s++)
			{
				// Markers for sections 1 and 2 sit 5 past each section's start, under
				// RespawnManager.
				RespawnObject r = Scenes.Make<RespawnObject>("Respawn" + s, RespawnManager.instance, 0, 0, s * Scenes.Spacing + 5);
				r.respawnPrefab = barrel;
				r.sectionNumber = s;
			}
		});
		// the ball leaving the second frame makes section 2 current
		Send(Find<PinSet>("Frame1"), "OnTriggerExit");
		Send(Trigger<DeathTrigger>("Death", 100), "OnTriggerEnter");
		Until(() => Shown);
		Assert.Null(GameObject.Find("Section1"));
		Assert.NotNull(GameObject.Find("Section2"));
		Assert.Null(GameObject.Find("Respawn1"));
		Assert.Null(GameObject.Find("Respawn2"));
		// The barrel found stands where Respawn2 was. Both 2 × Spacing + 5 = 45 and section 2's
		// restart at z 40 fit a Spacing of 20, and the camera sits at that restart plus (0, 2.5,
		// -6).
		Near(new Vector3(0, 0, 45), GameObject.Find("Barrel").transform.position);
		Near(new Vector3(0, 0.5f, 40), Ball.transform.position);
		Near(new Vector3(0, 3, 34), Camera.main.transform.position);
	}

	[Fact]
	public void RespawnsLeaveOneTrollAndOnePanda()
	{
		Play();
		Engine.Build(() =>
		{
			CaveTroll troll = Scenes.Make<CaveTroll>("CaveTroll", null, 0, 0, 30), trollPrefab = Scenes.Make<CaveTroll>("CaveTroll");
			// Both the placed troll and its template get an Animation, so whichever one is live
			// has one.
			troll.gameObject.AddComponent<Animation>();
			trollPrefab.gameObject.AddComponent<Animation>();
			// The prefab's respawnObject points back at the prefab, so every copy made from it can
			// be replaced again on the next round.
			troll.respawnObject = trollPrefab.respawnObject = Engine.Prefab(trollPrefab.gameObject);
			PandaThrow panda = Scenes.Make<PandaThrow>("Panda", null, 0, 0, 50), pandaPrefab = Scenes.Make<PandaThrow>("Panda");
			panda.respawnObject = pandaPrefab.respawnObject = Engine.Prefab(pandaPrefab.gameObject);
		});
		// each respawn replaces them; the ones replaced are not called again
		for (int i = 0; i < 3; i++)
		{
			// A frame is stepped before each respawn and again before counting, so each count sees
			// the objects after the previous round has settled.
			Engine.Step();
			RespawnManager.instance.OnRespawn();
		}
		Engine.Step();
		Assert.Single(Object.FindObjectsOfType(typeof(CaveTroll)));
		Assert.Single(Object.FindObjectsOfType(typeof(PandaThrow)));
	}

	[Fact]
	public void PauseStopsTheGameAndResumeGoesOn()
	{
		Play();
		Scenes.Run(0.2f);
		Tap("PauseButton");
		Assert.Equal(0, Time.timeScale);
		Assert.False(Playing("Music"));
		Assert.True(InGameHUD.instance.pauseMenu.activeSelf);
		Vector3 at = Ball.transform.position;
		// Time.deltaTime is frameStep × timeScale, which is 0 while paused, so a second of frames
		// must leave the ball where it was.
		Scenes.Run(1);
		Assert.Equal(at, Ball.transform.position);
		Tap("ResumeButton");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Playing("Music"));
		Assert.False(InGameHUD.instance.pauseMenu.activeSelf);
		Scenes.Run(0.1f);
		Assert.True(Ball.transform.position.z > at.z);
	}

	[Fact]
	public void RestartReplaysTheLevelAndQuitGoesToTheMenu()
	{
		Play();
		Scenes.Run(1);
		Tap("PauseButton");
		Tap("RestartButton");
		// Application.LoadLevel only records the level, which loads at the end of the frame, hence
		// the short run before loadedLevelName is read.
		Scenes.Run(0.1f);
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		// Restart goes back into the countdown, with the ball held kinematic at Section0's start.
		Assert.True(Ball.isKinematic);
		Near(new Vector3(0, 0.5f, 0), Ball.transform.position);
		Assert.False(InGameHUD.instance.pauseMenu.activeSelf);
		Tap("PauseButton");
		Tap("QuitButton");
		Scenes.Run(0.1f);
		// Quit must also undo the pause's timeScale of 0 and load the scene at index 0.
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void OverlaysShowTheLevelSectionAndFrameRate()
	{
		Engine.Load("Level1");
		GUIText name = null, rate = null;
		Engine.Build(() =>
		{
			name = Scenes.Make<GUIText>("LevelName");
			name.gameObject.AddComponent<LevelNameText>();
			rate = Scenes.Make<GUIText>("FrameRate");
			rate.gameObject.AddComponent<FrameRateCounter>();
		});
		Engine.Step();
		// Before the ball has left any frame, the section reads 0.
		Assert.Equal("Level1 : 0", name.text);
		// Leaving Frame2 makes section 3 current, one past the frame's number, as leaving Frame1
		// made section 2 current in the respawn test.
		Send(Find<PinSet>("Frame2"), "OnTriggerExit");
		Engine.Run(1);
		Assert.Equal("Level1 : 3", name.text);
		// One second at the fixed 1/30 s step counts 30 frames, printed with two decimals.
		Assert.Equal("30.00", rate.text);
	}

	[Fact]
	public void AMessagePopsUpThenFadesAway()
	{
		Engine.Load("Level1");
		BonusHud bonus = null;
		Engine.Build(() => bonus = Scenes.Make<BonusHud>("Bonus"));
		Engine.Step();
		Sprite tnt = Find<Sprite>("TNTMessage");
		Assert.True(tnt.IsHidden());
		// The TNT message plays its effect alongside the bonus. The checks then sample it growing
		// at 0.5 s, at full size and fading at 1.5 s, and hidden with alpha 0 at 2.5 s.
		tnt.GetComponent<GUIMessageEffect>().PlayAnim();
		bonus.ShowBonus("Bonus!");
		Engine.Run(0.5f);
		Assert.False(tnt.IsHidden());
		Assert.InRange(tnt.transform.localScale.x, 0.1f, 0.9f);
		Engine.Run(1);
		Near(Vector3.one, tnt.transform.localScale);
		Assert.InRange(tnt.color.a, 0.1f, 0.9f);
		Engine.Run(1);
		Assert.True(tnt.IsHidden());
		Assert.Equal(0, tnt.color.a);
	}

	[Fact]
	public void HelpersFollowReplaceThemselvesAndFitTheScreen()
	{
		Engine.Load("Level1");
		Transform ball = BowlingBall.instance.transform;
		// Holder sits at x 5; the Loader under it at local z 3 puts the loaded Thing at (5, 0, 3).
		GameObject holder = Scenes.Obj("Holder", null, 5);
		BallTarget target = null;
		Sprite back = null;
		Engine.Build(() =>
		{
			target = Scenes.Make<BallTarget>("Target");
			target.ball = ball;
			target.offset = new Vector3(0, 2, 0);
			Scenes.Make<LoadPrefab>("Loader", holder.transform, 0, 0, 3).prefab = Engine.Prefab(Scenes.Obj("Thing"));
			back = Scenes.Make<Sprite>("Back");
			back.gameObject.AddComponent<ResizeSpriteToScreen>().multHeight = 0.5f;
		});
		Engine.Step();
		// The ball is moved between frames; one frame later the target is at (1, 0.5, 7) + (0, 2,
		// 0).
		ball.position = new Vector3(1, 0.5f, 7);
		Engine.Step();
		Near(new Vector3(1, 2.5f, 7), target.transform.position);
		Near(ball.position, GameObject.Find("Highlight").transform.position);
		// LoadPrefab removes its own object once it has put the prefab copy under its parent.
		Assert.Null(GameObject.Find("Loader"));
		Transform thing = GameObject.Find("Thing").transform;
		Assert.Same(holder.transform, thing.parent);
		Near(new Vector3(5, 0, 3), thing.position);
		// The width fills the 1024 screen, and the height is 768 × 0.5.
		Assert.Equal(1024, back.width);
		Assert.Equal(384, back.height);
	}
}
