// The host's part, for the start and the tests: builds the scenes from the project's classes (no scene files, blank art),
// registers the prefabs the code loads, and does for the ball what the physics engine would.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Count of PinSet frames per level; ScoreManager.lastFrame is set to Frames - 1 and Program
	/// sizes its scored array with it.
	/// </summary>
	public const int Frames = 10;
	/// <summary>
	/// Spacing is the z distance between sections, and frame f's trigger sits at f * Spacing +
	/// Spacing / 2 (frame 4 at z 90); Gravity is the downward acceleration Physics applies to a
	/// dynamic ball.
	/// </summary>
	public const float Spacing = 20, Gravity = 20;
	/// <summary>
	/// Colliders the ball overlapped at the last Physics step: added on entry and removed on exit,
	/// so each enter and exit message goes out once per contact.
	/// </summary>
	static HashSet<Collider> touching = new HashSet<Collider>();

	public static void Register()
	{
		Engine.Build(() =>
		{
			// Registered under the names BowlingBall.Awake loads, which falls back to "Ball_red"
			// when no ball is saved.
			Engine.Resource("Ball_red", Ball("Ball_red"));
			Engine.Resource("Ball_blue", Ball("Ball_blue"));
			Engine.Resource("HudMed", Hud("HudMed"));
			Engine.Resource("HudSmall", Hud("HudSmall"));
			Engine.Resource("SectionCollision", Engine.Prefab(Obj("SectionCollision").AddComponent<Collider>().gameObject));
		});
		// Both levels use the same builder, so Level1 and Level2 differ only by name.
		Engine.Scene("MainMenu", MainMenu);
		Engine.Scene("Level1", Level);
		Engine.Scene("Level2", Level);
	}

	// Runs the game for some seconds, the physics before each frame.
	public static void Run(float seconds)
	{
		// The step count is rounded to the nearest whole frameStep, so a duration under half a
		// step runs no frames at all.
		for (int i = (int)System.Math.Round(seconds / Engine.frameStep); i > 0; i--)
		{
			Physics();
			Engine.Step();
		}
	}

	/// <summary>
	/// The parent is set before the local position, so x, y and z are taken relative to the parent
	/// when one is given.
	/// </summary>
	public static GameObject Obj(string name, Component parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Make<T>(string name, Component parent = null, float x = 0, float y = 0, float z = 0) where T : Component
	{
		return Obj(name, parent, x, y, z).AddComponent<T>();
	}

	// A control on go whose tap calls method on script; a collider where the menu switches it.
	static T Control<T>(GameObject go, MonoBehaviour script, string method, bool collider = false) where T : AutoSpriteControlBase
	{
		T control = go.AddComponent<T>();
		control.scriptWithMethodToInvoke = script;
		control.methodToInvoke = method;
		if (collider) go.AddComponent<Collider>();
		return control;
	}

	static SpriteText Text(string name, Component parent, bool hidden = false)
	{
		SpriteText text = Make<SpriteText>(name, parent);
		text.Hide(hidden);
		return text;
	}

	/// <summary>
	/// Builds an audio source whose clip has the given length, adds SoundFXPrefab and registers the
	/// result as a prefab that EffectBank and SceneBase instantiate.
	/// </summary>
	static GameObject Sound(string name, float length)
	{
		AudioSource source = Make<AudioSource>(name);
		source.clip = new AudioClip { name = name, length = length };
		source.gameObject.AddComponent<SoundFXPrefab>();
		return Engine.Prefab(source.gameObject);
	}

	/// <summary>
	/// A root object at (0, y, z) with a trigger box of the given size; Physics sends it
	/// OnTriggerEnter and OnTriggerExit as the ball's bounds cross it.
	/// </summary>
	public static T Trigger<T>(string name, float z, Vector3 size, float y = 0) where T : Component
	{
		T t = Make<T>(name, null, 0, y, z);
		Collider c = t.gameObject.AddComponent<Collider>();
		c.isTrigger = true;
		c.size = size;
		return t;
	}

	/// <summary>
	/// The prefab is the BallMesh object itself, carrying a renderer and a separate highlight
	/// prefab that follows it through MatchPosition.
	/// </summary>
	static GameObject Ball(string name)
	{
		BallMesh mesh = Make<BallMesh>(name);
		mesh.gameObject.AddComponent<Renderer>();
		GameObject glow = Make<MatchPosition>("Highlight").gameObject;
		glow.AddComponent<Renderer>();
		mesh.ballHighlightPrefab = Engine.Prefab(glow);
		return Engine.Prefab(mesh.gameObject);
	}

	static GameObject Hud(string name)
	{
		InGameHUD hud = Make<InGameHUD>(name);
		hud.fadeTexture = new Texture2D();
		// The recap is a child of the HUD holding every result text; Program waits for it to
		// become active and reads these texts by name.
		GameObject recap = hud.recapObj = Obj("Recap", hud);
		hud.coinsNumber = Text("CoinsNumber", recap.transform);
		hud.gemsNumber = Text("GemsNumber", recap.transform);
		hud.pinNumber = Text("PinNumber", recap.transform);
		hud.penaltyNumber = Text("PenaltyNumber", recap.transform);
		hud.totalNumber = Text("TotalNumber", recap.transform);
		hud.creditsEarnedNumber = Text("CreditsEarnedNumber", recap.transform);
		hud.highscoreObj = Make<Sprite>("HighScore", recap.transform);
		hud.achievementObj = Make<Sprite>("Achievement", recap.transform);
		// Program taps this name to leave the level.
		Control<UIButton>(Obj("RecapQuitButton", recap.transform), hud, "QuitLevel");
		// Deactivated only after all its children are built, so the recap starts hidden; the pause
		// menu below is handled the same way.
		recap.SetActive(false);
		hud.strikeMessage = Make<Sprite>("StrikeMessage", hud).gameObject.AddComponent<GUIMessageEffect>();
		hud.tntMessage = Make<Sprite>("TNTMessage", hud).gameObject.AddComponent<GUIMessageEffect>();
		// Built at x 200; InGameHUD.Start keeps the distance but picks the sign from the jump-side
		// setting, so left puts it at -200.
		hud.jumpButton = Control<UIButton>(Obj("JumpButton", hud, 200), hud, "JumpButtonPressed");
		Control<UIButton>(Obj("PauseButton", hud, 0, 200), hud, "PauseResumeButtonPressed");
		GameObject pause = hud.pauseMenu = Obj("PauseMenu", hud);
		Control<UIButton>(Obj("ResumeButton", pause.transform), hud, "PauseResumeButtonPressed");
		Control<UIButton>(Obj("RestartButton", pause.transform), hud, "RestartGame");
		Control<UIButton>(Obj("QuitButton", pause.transform), hud, "QuitLevel");
		pause.SetActive(false);
		return Engine.Prefab(hud.gameObject);
	}

	static void MainMenu()
	{
		Make<Camera>("Main Camera").gameObject.tag = "MainCamera";
		Make<StartOnce>("StartOnce");
		Make<IPhoneOnly>("IPhoneOnly");
		Make<SoundManager>("SoundManager");
		AudioSource press = Make<AudioSource>("PressSound");
		press.clip = new AudioClip { name = "Press", length = 0.2f };
		CoinLevelBuy buy = Make<CoinLevelBuy>("CoinLevelBuy");
		CoinCount count = Make<CoinCount>("CoinCount");
		count.coinCount = Text("Coins", count);
		GameObject coinImage = Obj("CoinImage");
		Text("Cost", coinImage.transform);
		// The cost text is built under the coin image before it becomes a prefab, and ThemeLevels
		// and BallCoinManager both get that same object.
		Engine.Prefab(coinImage);

		EZMainMenu menu = Make<EZMainMenu>("EZMainMenu");
		menu.emailSubscribe = menu.gameObject.AddComponent<EmailSubscribe>();
		menu.getCoinsButton = Make<UIButton>("GetCoinsButton").gameObject;
		menu.earnedLogo = Text("EarnedLogo", menu, true);
		menu.mailNamePos = Obj("MailName", menu, 0, 20).transform;
		menu.mailEmailPos = Obj("MailEmail", menu, 0, -20).transform;
		menu.textBox = new GUIStyle();
		menu.textBox.normal.background = new Texture2D();
		menu.emailPanelManager = Make<UIPanelManager>("EmailPanels");
		UIPanel email = Make<UIPanel>("EmailPanel", menu.emailPanelManager);
		menu.emailErrorMessage = Text("EmailError", email, true);
		Control<UIButton>(Obj("SubmitButton", email), menu, "AddEmailSubscriber");
		email.gameObject.SetActive(false);

		UIPanelManager themes = Make<UIPanelManager>("Themes");
		SetMainMenuPanel set = themes.gameObject.AddComponent<SetMainMenuPanel>();
		// One panel manager serves as both the theme manager and the level manager.
		set.manager = set.levelManager = themes;
		// Background, button and mascot arrays are built from panelList in the same order, so
		// index i refers to the same theme in all four.
		set.panelList = new[] { "BackgroundPanelGreenMountain", "BackgroundPanelJungle" }.Select(n => Make<UIPanel>(n, themes)).ToArray();
		set.backgroundList = set.panelList.Select(p => (SpriteBase)Make<Sprite>("Background", p)).ToArray();
		set.buttonList = set.panelList.Select(p => Make<UIButton>("ThemeButton", p)).ToArray();
		set.mascot = set.panelList.Select(p => Make<Mascot>("Mascot", p)).ToArray();

		// Level entries exist only under the first theme panel.
		ThemeLevels theme = Make<ThemeLevels>("Levels", set.panelList[0]);
		theme.percentText = Text("Percent", theme);
		theme.coinCount = count;
		theme.coinImage = coinImage;
		PlayButton play = Make<PlayButton>("PlayButton", theme);
		// The play button taps StartLoad on its own PlayButton and, unlike most controls here,
		// gets a collider.
		theme.playButton = Control<UIButton>(play.gameObject, play, "StartLoad", true);
		play.gameObject.AddComponent<PressSound>().soundObject = press.gameObject;
		play.backPanelName = set.panelList[0].gameObject.name;
		play.loading = Text("Loading", play, true);
		play.fadeImage = Make<Sprite>("Fade", play);
		play.fadeImage.Hide(true);
		theme.coinUnlockButton = Control<UIButton>(Obj("UnlockButton", theme), buy, "BuyLevel", true);
		theme.notEnoughCoinsButton = Control<UIButton>(Obj("NotEnoughCoinsButton", theme), null, "", true);
		GameObject gallery = Obj("LevelGallery", theme);
		gallery.AddComponent<LevelGallery>();
		SpriteBase marker = Make<Sprite>("Selected", gallery.transform);
		SpriteText number = Text("LevelNumber", theme), score = Text("LevelScore", theme);
		// Every level entry shares one selection marker and one pair of number and score texts, so
		// after tapping Level1 Program reads its values from those shared texts.
		theme.levels = new[] { "Level1", "Level2" }.Select((name, i) =>
		{
			LevelSelectRadio level = Make<LevelSelectRadio>(name, gallery.transform, i * 10);
			level.selectedObject = marker;
			level.levelLoader = play;
			level.levelStr = "" + (i + 1);
			level.levelNumber = number;
			level.scoreNumber = score;
			level.themeLevel = theme;
			// Index 0 gives Level1 cost 0 and index 1 gives Level2 cost 50; levelStr is likewise
			// "1" and "2".
			level.coinCost = i * 50;
			Make<Sprite>("Icon", level);
			LevelStars stars = Make<LevelStars>("Stars", level);
			stars.coins = Make<Sprite>("CoinStar", stars);
			stars.gems = Make<Sprite>("GemStar", stars);
			stars.pins = Make<Sprite>("StrikeStar", stars);
			return Control<UIRadioBtn>(level.gameObject, level, "RadioUpdated");
		}).ToArray();

		UIPanelManager ballPanels = Make<UIPanelManager>("BallPanels");
		UIPanel unlock = Make<UIPanel>("BallUnlockPanel", ballPanels), poor = Make<UIPanel>("NotEnoughCoinsPanel", ballPanels);
		Make<SpriteText>("UnlockText", unlock).gameObject.AddComponent<SetCoinText>();
		Control<UIButton>(Obj("YesButton", unlock), buy, "BuyBall");
		unlock.gameObject.SetActive(false);
		poor.gameObject.SetActive(false);
		BallCoinManager balls = Make<BallCoinManager>("BallCoinManager");
		balls.coinImage = coinImage;
		balls.panelManager = ballPanels;
		balls.coinCount = count;
		GameObject ballGallery = Obj("BallGallery");
		ballGallery.AddComponent<BallGallery>();
		SelectedBallRotate selected = Make<SelectedBallRotate>("SelectedBall");
		foreach (string name in new[] { "Ball_red", "Ball_blue" })
		{
			// Red sits at x 0 and costs 0, blue sits at x 10 and costs 100; each loads the ball
			// prefab registered in Register.
			BallLoadPrefab entry = Make<BallLoadPrefab>(name + "Entry", ballGallery.transform, name == "Ball_red" ? 0 : 10);
			entry.ballPrefab = (GameObject)Resources.Load(name);
			entry.ballPos = entry.transform;
			entry.selectedBall = selected;
			entry.coinCost = name == "Ball_red" ? 0 : 100;
			entry.ballManager = balls;
			Text("Name", entry).Text = name;
			Control<UIRadioBtn>(entry.gameObject, entry, "UpdateSelected");
		}

		SettingsPanel settings = Make<SettingsPanel>("Settings");
		// Music and sound effects use the same two state names.
		settings.music = Toggle(settings, "Music", "SetMusic", "MusicOn", "MusicOff");
		settings.soundfx = Toggle(settings, "SoundFX", "SetSoundFX", "MusicOn", "MusicOff");
		settings.jump = Toggle(settings, "Jump", "SetJump", "right", "left");
		settings.controls = Toggle(settings, "Controls", "SetTilt", "tilt", "touch");
		settings.calibration = Control<UISlider>(Obj("Calibration", settings), settings, "SetCalibration");
	}

	static UIStateToggleBtn Toggle(SettingsPanel settings, string name, string method, params string[] states)
	{
		UIStateToggleBtn toggle = Control<UIStateToggleBtn>(Obj(name, settings), settings, method);
		toggle.states = states;
		return toggle;
	}

	static void Level()
	{
		Make<SoundManager>("SoundManager");
		Camera cam = Make<Camera>("Main Camera");
		cam.gameObject.tag = "MainCamera";
		cam.gameObject.AddComponent<BallFollowCamera>();
		Make<SectionManager>("SectionManager");
		Make<RespawnManager>("RespawnManager");
		// 9 with ten frames, matching the frameNumber of the last PinSet built below.
		Make<ScoreManager>("ScoreManager").lastFrame = Frames - 1;
		Make<CoinManager>("CoinManager");
		EffectBank bank = Make<EffectBank>("EffectBank");
		bank.waterSplashPrefab = Sound("Splash", 0.5f);
		bank.strikeSoundPrefab = Sound("StrikeSound", 1);
		bank.jumpSoundPrefab = Sound("JumpSound", 0.3f);
		Countdown countdown = Make<Countdown>("Countdown");
		// Sprites are in the order Go, 1, 2, 3; Program prints the first one that is not hidden.
		countdown.countdown = new[] { "Go", "1", "2", "3" }.Select(n => Make<PackedSprite>(n, countdown)).ToArray();

		GameObject ball = Obj("BowlingBall");
		// The ball is on layer 8 and the track on layer 10; Physics raycasts only layer 10 for the
		// ground and leaves layer-10 colliders out of contact checks.
		ball.layer = 8;
		ball.AddComponent<Rigidbody>().mass = 50;
		ball.AddComponent<SphereCollider>();
		BowlingBall bowling = ball.AddComponent<BowlingBall>();
		bowling.strikeEffect1 = Make<ParticleEmitter>("StrikeEffect1", ball.transform);
		bowling.strikeEffect2 = Make<ParticleEmitter>("StrikeEffect2", ball.transform);
		// Centred at z 100 and 300 long, the track runs from z -50 to 250, and its top face is at
		// y 0 because the centre is at -0.5 with height 1.
		Collider track = Make<Collider>("Track", null, 0, -0.5f, Frames * Spacing / 2);
		track.size = new Vector3(20, 1, Frames * Spacing + 100);
		track.gameObject.layer = 10;

		SceneBase scene = Make<SceneBase>("SceneBase");
		scene.skyboxObject = Make<Renderer>("Skybox", scene);
		scene.musicObject = Make<AudioSource>("Music", scene).gameObject;
		scene.beepSoundPrefab = Sound("Beep", 0.3f);
		scene.goSoundPrefab = Sound("Go", 0.5f);
		LevelSetup setup = Make<LevelSetup>("LevelSetup");
		setup.music = new AudioClip { name = "Music", length = 300 };
		setup.skyboxTexture = new Texture2D();
		setup.backgroundCamera = Make<Camera>("BackgroundCamera").gameObject;
		// Eleven sections at z 200 down to 0; since the loop counts down, the last value written
		// to startSection is Section0.
		for (int i = Frames; i >= 0; i--)
		{
			Section section = scene.startSection = Make<Section>("Section" + i, null, 0, 0, i * Spacing);
			section.sectionNumber = i;
			section.restartLocation = Obj("Restart", section, 0, 1).transform;
			section.restartCameraLocation = Obj("RestartCamera", section, 0, 3, -6).transform;
		}

		for (int f = 0; f < Frames; f++)
		{
			// Each frame trigger is 8 by 4 by 3 and sits midway between two sections, frame 0 at z
			// 10 and frame 9 at z 190.
			PinSet frame = Trigger<PinSet>("Frame" + f, f * Spacing + Spacing / 2, new Vector3(8, 4, 3));
			frame.frameNumber = f;
			// Row r holds r + 1 pins, so rows 0 to 3 give 10 pins numbered 0 to 9.
			for (int row = 0, n = 0; row < 4; row++)
				for (int k = 0; k <= row; k++, n++)
				{
					// Each row is centred on x 0: row 3 spans (k - 1.5) * 0.3, from -0.45 to 0.45,
					// and rows step 0.3 further down the lane.
					Pin pin = Make<Pin>("Pin" + n, frame, (k - row / 2f) * 0.3f, 0.5f, row * 0.3f);
					pin.pinNumber = n;
					pin.gameObject.AddComponent<Rigidbody>();
					pin.gameObject.AddComponent<Collider>().size = new Vector3(0.2f, 1, 0.2f);
				}
		}

		// The coin built at the origin becomes the prefab that the spline places along four nodes
		// at z 3, 5, 7 and 9.
		PickupCoin coin = Trigger<PickupCoin>("Coin", 0, Vector3.one * 0.5f);
		SplineDistribute coins = Make<SplineDistribute>("CoinSpline");
		coins.prefab = Engine.Prefab(coin.gameObject);
		for (int n = 0; n < 4; n++) Obj("Node" + n, coins, 0, 0.5f, 3 + n * 2);
		// One gem at z 25, half a unit up, inside the second section.
		Trigger<PickupGem>("Gem", Spacing + 5, Vector3.one * 0.5f, 0.5f);

		// endZ is 205, five past the last section; the game-over view sits at 215 and the
		// high-score animation at 220.
		float endZ = Frames * Spacing + 5;
		EndOfTrack end = Trigger<EndOfTrack>("EndOfTrack", endZ, new Vector3(20, 10, 2));
		end.gameOverPos = Make<GameOverPosition>("GameOverPosition", null, 0, 5, endZ + 10);
		end.gameOverPos.gameObject.AddComponent<Camera>().fieldOfView = 40;
		end.highScoreAnim = Make<GameOverHighScoreAnim>("HighScoreAnim", null, 0, 0, endZ + 15);
		end.highScoreAnim.gameObject.AddComponent<Animation>().AddState("rise", 1);
		PandaParty panda = Make<PandaParty>("PandaParty");
		panda.animationMesh = new[] { "Panda0", "Panda1", "Panda2" }.Select(n => Obj(n, panda)).ToArray();
		end.highScoreAnim.specialObject = Engine.Prefab(panda.gameObject);
	}

	// Gravity and the ground (the track, or a copter's hover plane under the ball) for the ball, its trigger and collision messages, and the pins it knocks over.
	public static void Physics()
	{
		BowlingBall ball = BowlingBall.instance;
		// Destroyed colliders, such as picked-up coins, test false and are dropped before the
		// contact checks.
		touching.RemoveWhere(c => !c);
		if (!ball) return;
		Rigidbody body = ball.rigidbody;
		Vector3 pos = ball.transform.position, v = body.velocity;
		RaycastHit hit;
		// Gravity and the ground apply only to a dynamic ball, but contacts below are checked
		// either way.
		if (!body.isKinematic)
		{
			v.y -= Gravity * Time.deltaTime;
			// The ray starts one unit above the ball and hits only layer 10; with no hit the
			// ground is minus infinity, so the ball falls freely.
			float ground = UnityEngine.Physics.Raycast(pos + Vector3.up, Vector3.down, out hit, Mathf.Infinity, 1 << 10) ? hit.point.y : -Mathf.Infinity;
			// A hover plane counts only when it is below pos.y + 1, and the highest surface that
			// counts becomes the ground.
			foreach (BallHoverPlane plane in Object.FindObjectsOfType(typeof(BallHoverPlane)))
				if (plane.transform.position.y < pos.y + 1) ground = Mathf.Max(ground, plane.transform.position.y);
			// Landing is predicted for this step: with ground 0 and radius 0.5, a ball at y 0.52
			// falling at -4 with deltaTime 0.02 would reach 0.44, so it is set to 0.5 and its
			// downward speed is cut to 0.
			if (pos.y + v.y * Time.deltaTime < ground + ball.ballRadius)
			{
				pos.y = ground + ball.ballRadius;
				v.y = Mathf.Max(v.y, 0);
				ball.transform.position = pos;
			}
			body.velocity = v;
		}
		// Contacts are axis-aligned bounds tests with strict comparisons, so bounds that only
		// touch at a face do not count.
		Bounds b = ball.collider.bounds;
		foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
		{
			// The ball itself and the track are left out, so rolling along the track sends no
			// messages.
			if (c.gameObject == ball.gameObject || c.gameObject.layer == 10) continue;
			Bounds o = c.bounds;
			bool inside = b.min.x < o.max.x && o.min.x < b.max.x && b.min.y < o.max.y && o.min.y < b.max.y && b.min.z < o.max.z && o.min.z < b.max.z;
			// Add succeeds only on the first overlapping step, so enter messages fire once per
			// contact; on leaving, the collider is removed and only triggers get OnTriggerExit.
			if (inside && touching.Add(c))
			{
				if (c.isTrigger) c.SendMessage("OnTriggerEnter", ball.collider);
				else c.SendMessage("OnCollisionEnter", new Collision(ball.gameObject));
				// A struck pin is turned 90 degrees about x, taking transform.up.y from 1 to about
				// 0, so Pin.IsStanding reports it down.
				if (c.GetComponent<Pin>() != null) c.transform.Rotate(90, 0, 0);
			}
			else if (!inside && touching.Remove(c) && c.isTrigger) c.SendMessage("OnTriggerExit", ball.collider);
		}
	}
}
