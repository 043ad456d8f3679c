/*
 * Drives the MainMenu scene and checks what it shows and what it saves: the background theme and
 * mascot, the email sign-up that awards coins, the level gallery with its costs, locks, best
 * scores and stars, the ball shop, and the settings toggles and calibration slider. State lives in
 * PlayerPrefs, so tests seed keys before OpenMenu and check keys after taps, reading the screen
 * through the Hidden and Text helpers. Taps act at once, while anything loaded or removed needs a
 * Step or a short Scenes.Run before it shows.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// A coins value of -1 leaves the coins key unset, which the failed sign-up test relies on to
	/// assert that HasKey is false; the one-second run lets the menu finish opening.
	/// </summary>
	static void OpenMenu(int coins = -1)
	{
		if (coins >= 0) PlayerPrefs.SetInt("coins", coins);
		Engine.Load("MainMenu");
		Scenes.Run(1);
	}

	static bool Hidden(string name) { return Find<SpriteBase>(name).IsHidden(); }

	/// <summary>
	/// Text fields are numbered in the order OnGUI draws them, so field 0 gets the name and field 1
	/// the address. The first Step lets OnGUI take the typed text before Submit is tapped, and the
	/// second lets the result show.
	/// </summary>
	static void SignUp(string email)
	{
		Find<UIPanelManager>("EmailPanels").BringIn("EmailPanel");
		Engine.Type(0, "Ann");
		Engine.Type(1, email);
		Engine.Step();
		Tap("SubmitButton");
		Engine.Step();
	}

	[Fact]
	public void MenuOpensOnTheDefaultThemeWithItsMascotSlidingIn()
	{
		// timeScale is left at 0, as a paused level leaves it, to check that opening the menu sets
		// it back to 1.
		Time.timeScale = 0;
		Engine.Load("MainMenu");
		Assert.Equal(-150, GameObject.Find("Mascot").transform.position.y);
		Scenes.Run(1);
		Assert.Equal(1, Time.timeScale);
		Assert.True(MobclixFacade.adShowing);
		Assert.NotNull(GameObject.Find("BackgroundPanelGreenMountain"));
		Assert.Null(GameObject.Find("BackgroundPanelJungle"));
		Assert.Equal(-54, GameObject.Find("Mascot").transform.position.y);
		Assert.NotNull(GameObject.Find("GetCoinsButton"));
		Assert.True(Find<SpriteText>("EarnedLogo").IsHidden());
		// The platform keeps its default of OSXPlayer, not an iPhone, and IPhoneOnly is absent.
		Assert.Null(GameObject.Find("IPhoneOnly"));
	}

	[Fact]
	public void SavedThemeIsThePanelShown()
	{
		PlayerPrefs.SetString("theme", "BackgroundPanelJungle");
		OpenMenu();
		Assert.Null(GameObject.Find("BackgroundPanelGreenMountain"));
		GameObject jungle = GameObject.Find("BackgroundPanelJungle");
		// Alpha 1 shows the saved panel fully faded in after the one-second open.
		Assert.Equal(1, jungle.GetComponentInChildren<Sprite>().color.a);
		Assert.Equal(-54, jungle.GetComponentInChildren<Mascot>().transform.position.y);
	}

	[Fact]
	public void SubmittedEmailRemovesTheSignUpAndShowsTheEarnedLogo()
	{
		PlayerPrefs.SetInt("emailsubmit", 1);
		OpenMenu();
		Assert.Null(GameObject.Find("GetCoinsButton"));
		Assert.False(Find<SpriteText>("EarnedLogo").IsHidden());
	}

	[Fact]
	public void OneStartOnceSurvivesReloadsAndQuitClearsTheGotoPanel()
	{
		OpenMenu();
		Object first = Object.FindObjectsOfType(typeof(StartOnce))[0];
		Engine.Load("MainMenu");
		// StartOnce must be the very same object after a reload, not a second copy.
		Assert.Same(first, Assert.Single(Object.FindObjectsOfType(typeof(StartOnce))));
		PlayerPrefs.SetString("gotoPanel", "Levels");
		Engine.Quit();
		// GetString returns the same empty result for a missing key as for an emptied one, so
		// either way of clearing passes this check.
		Assert.Equal("", PlayerPrefs.GetString("gotoPanel"));
	}

	[Fact]
	public void EmailSignUpAddsHundredCoinsAndRemovesTheButton()
	{
		OpenMenu(50);
		SignUp("ann@example.com");
		// 50 seeded plus the 100 awarded.
		Assert.Equal(150, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("emailsubmit"));
		Assert.Null(GameObject.Find("GetCoinsButton"));
		Assert.Null(GameObject.Find("EmailPanel"));
	}

	[Fact]
	public void FailedSignUpShowsItsErrorAndGivesNoCoins()
	{
		OpenMenu();
		SignUp("ann.example.com");
		// The address has no @, so it fails on format.
		Assert.Equal("Please enter a valid e-mail address.", Text("EmailError"));
		Assert.False(Find<SpriteText>("EmailError").IsHidden());
		EmailSubscribe.subscribers.Add("ann@example.com");
		// With the address already in EmailSubscribe.subscribers, a well-formed sign-up takes the
		// network-error path instead.
		SignUp("ann@example.com");
		Assert.Equal("Could not reach the network. Please try again later.", Text("EmailError"));
		// Neither failure may touch prefs; the coins key is absent because OpenMenu was given no
		// coins.
		Assert.False(PlayerPrefs.HasKey("coins"));
		Assert.False(PlayerPrefs.HasKey("emailsubmit"));
		Assert.NotNull(GameObject.Find("GetCoinsButton"));
	}

	[Fact]
	public void LevelSelectShowsTheFirstLevelByDefault()
	{
		OpenMenu();
		Assert.Equal("1", Text("LevelNumber"));
		// With no saved best score, the count in front of the 5500 is 0.
		Assert.Equal("0/5500", Text("LevelScore"));
		Assert.Equal("Level1", Find<PlayButton>("PlayButton").scene);
		Assert.Equal("Level1", Find<Sprite>("Selected").transform.parent.name);
		Assert.True(Find<UIRadioBtn>("Level1").Value);
		Assert.Equal("0%", Text("Percent"));
	}

	[Fact]
	public void SavedChoiceOfAPaidLevelIsRestoredWithItsBest()
	{
		PlayerPrefs.SetString("levelGrpSelLevelGallery", "2");
		PlayerPrefs.SetInt("Level2paidLevel", 1);
		PlayerPrefs.SetInt("Level2defaultlhs", 3200);
		// Level2paidLevel 1 marks Level2 as bought, so even with 0 coins Play shows and no cost
		// badge (SpriteText) is left on Level2.
		OpenMenu(0);
		Assert.Equal("2", Text("LevelNumber"));
		Assert.Equal("3200/5500", Text("LevelScore"));
		Assert.Equal("Level2", Find<PlayButton>("PlayButton").scene);
		Assert.Equal("Level2", Find<Sprite>("Selected").transform.parent.name);
		Assert.False(Find<UIRadioBtn>("Level1").Value);
		Assert.False(Hidden("PlayButton"));
		Assert.Null(GameObject.Find("Level2").GetComponentInChildren<SpriteText>());
		Tap("Level1");
		// Tapping a level saves the new choice at once, as a string.
		Assert.Equal("1", PlayerPrefs.GetString("levelGrpSelLevelGallery"));
	}

	[Fact]
	public void OnlyStarsSavedAsOneLightAndThePercentIsTruncated()
	{
		PlayerPrefs.SetInt("Level1coinstar", 1);
		PlayerPrefs.SetInt("Level1gemstar", 2);
		OpenMenu();
		LevelStars stars = GameObject.Find("Level1").GetComponentInChildren<LevelStars>();
		Assert.Equal("coinon", stars.coins.animName);
		// Only the value 1 lights a star; a gemstar of 2 leaves gems with no animation.
		Assert.Null(stars.gems.animName);
		// 1 of 6 stars is 16.7%
		Assert.Equal("16%", Text("Percent"));
	}

	[Fact]
	public void UnlockingALevelSpendsItsCostAndShowsPlay()
	{
		OpenMenu(60);
		// 60 coins cover Level2's cost of 50, shown on its badge, and leave 10.
		Assert.Equal("50", GameObject.Find("Level2").GetComponentInChildren<SpriteText>().Text);
		Tap("Level2");
		Assert.True(Hidden("PlayButton"));
		Assert.False(Hidden("UnlockButton"));
		Assert.True(Hidden("NotEnoughCoinsButton"));
		Tap("UnlockButton");
		Assert.Equal(10, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level2paidLevel"));
		Assert.False(Hidden("PlayButton"));
		Assert.True(Hidden("UnlockButton"));
		Assert.Equal("10", Text("Coins"));
		// The badge is gone only after a frame, so one is stepped before checking it.
		Engine.Step();
		// the cost badge is gone and the level plays
		Assert.Null(GameObject.Find("Level2").GetComponentInChildren<SpriteText>());
		Tap("PlayButton");
		// The load applies at the end of a frame, so time is run before the level name is read.
		Scenes.Run(0.2f);
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void PlayOnALockedLevelLoadsNothing()
	{
		OpenMenu(30);
		Tap("Level2");
		// 30 is below the cost of 50, so Play is hidden, and tapping it must not load, show
		// Loading, spend coins or unlock anything.
		Tap("PlayButton");
		Scenes.Run(0.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(Find<SpriteText>("Loading").IsHidden());
		Assert.Equal(30, PlayerPrefs.GetInt("coins"));
		Assert.False(PlayerPrefs.HasKey("Level2paidLevel"));
	}

	[Fact]
	public void UnlockNeedsTheFullCost()
	{
		OpenMenu(49);
		Tap("Level2");
		Assert.False(Hidden("NotEnoughCoinsButton"));
		Assert.True(Hidden("UnlockButton"));
		Assert.True(Hidden("PlayButton"));
		// 49 is one short of 50. Coins changed in prefs while the menu is open count once a level
		// is selected again, so tapping away and back re-checks 50 as enough.
		PlayerPrefs.SetInt("coins", 50);
		Tap("Level1");
		Assert.False(Hidden("PlayButton"));
		Tap("Level2");
		Assert.False(Hidden("UnlockButton"));
		Assert.True(Hidden("NotEnoughCoinsButton"));
	}

	[Fact]
	public void LockedLevelSavedAsTheChoiceStaysLockedOnReopening()
	{
		PlayerPrefs.SetString("levelGrpSelLevelGallery", "2");
		// The saved choice is restored even when that level is locked; with 0 coins it offers not
		// enough coins instead of Play.
		OpenMenu(0);
		Assert.Equal("2", Text("LevelNumber"));
		Assert.True(Hidden("PlayButton"));
		Assert.False(Hidden("NotEnoughCoinsButton"));
	}

	[Fact]
	public void UnlockingABallSpendsItsCostAndChoosesIt()
	{
		// With 150 coins and Ball_red chosen by default, Ball_blue costs 100, which leaves 50.
		OpenMenu(150);
		Assert.True(Find<UIRadioBtn>("Ball_redEntry").Value);
		Tap("Ball_blueEntry");
		Assert.Equal("Unlock this ball for 100 coins?", Text("UnlockText"));
		Tap("YesButton");
		Assert.Equal(50, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Ball_bluepaidBall"));
		Assert.Equal("Ball_blue", PlayerPrefs.GetString("ballprefab"));
		Assert.Null(GameObject.Find("BallUnlockPanel"));
		Assert.Equal("50", Text("Coins"));
	}

	[Fact]
	public void BallWithTooFewCoinsBringsInNotEnoughCoins()
	{
		// 99 is one short of the 100 the blue ball costs, so nothing is spent or saved and no
		// ballprefab key appears.
		OpenMenu(99);
		Tap("Ball_blueEntry");
		Assert.NotNull(GameObject.Find("NotEnoughCoinsPanel"));
		Assert.Null(GameObject.Find("BallUnlockPanel"));
		Assert.Equal(99, PlayerPrefs.GetInt("coins"));
		Assert.False(PlayerPrefs.HasKey("ballprefab"));
	}

	[Fact]
	public void SavedBallIsMarkedAndAFreeBallIsSavedWhenChosen()
	{
		PlayerPrefs.SetString("ballprefab", "Ball_blue");
		PlayerPrefs.SetInt("Ball_bluepaidBall", 1);
		OpenMenu();
		Assert.True(Find<UIRadioBtn>("Ball_blueEntry").Value);
		Assert.False(Find<UIRadioBtn>("Ball_redEntry").Value);
		// Ball_red needs no paid key, so choosing it saves it straight away without any coin
		// panel.
		Tap("Ball_redEntry");
		Assert.Equal("Ball_red", PlayerPrefs.GetString("ballprefab"));
		Assert.Null(GameObject.Find("NotEnoughCoinsPanel"));
	}

	[Fact]
	public void PlayLoadsTheSelectedLevel()
	{
		OpenMenu();
		// The tap itself hides the ad, saves the current theme and shows Loading; the level load
		// waits for the end of a frame.
		Tap("PlayButton");
		Assert.False(MobclixFacade.adShowing);
		Assert.Equal("BackgroundPanelGreenMountain", PlayerPrefs.GetString("theme"));
		Assert.False(Find<SpriteText>("Loading").IsHidden());
		Assert.True(Hidden("PlayButton"));
		Scenes.Run(0.2f);
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void SettingsTogglesSaveAndReadBack()
	{
		OpenMenu();
		Assert.Equal("MusicOn", Find<UIStateToggleBtn>("Music").StateName);
		Assert.Equal("right", Find<UIStateToggleBtn>("Jump").StateName);
		// Each toggle flips one saved setting; the static getters read the saved values, and a
		// fresh menu load reads them back into the toggles.
		Tap("Music");
		Tap("SoundFX");
		Tap("Jump");
		Tap("Controls");
		Assert.False(SoundManager.GetMusic());
		Assert.False(SoundManager.SoundFX());
		Assert.False(InputControl.IsJumpOnRight());
		Assert.False(InputControl.IsTilt());
		Engine.Load("MainMenu");
		Engine.Step();
		Assert.Equal("MusicOff", Find<UIStateToggleBtn>("Music").StateName);
		Assert.Equal("MusicOff", Find<UIStateToggleBtn>("SoundFX").StateName);
		Assert.Equal("left", Find<UIStateToggleBtn>("Jump").StateName);
		Assert.Equal("touch", Find<UIStateToggleBtn>("Controls").StateName);
	}

	[Fact]
	public void CalibrationIsKeptPerControlMode()
	{
		OpenMenu();
		UISlider slider = Find<UISlider>("Calibration");
		// the tilt default 1.25 on its 0.8..3 scale
		Assert.Equal(0.45f / 2.2f, slider.Value, 5);
		slider.Value = 0;
		// Tapping the slider is what saves its value, under inputcal while in tilt mode.
		Tap("Calibration");
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("inputcal"));
		Tap("Controls");
		// the touch default 0.75 on its 0.5..1 scale
		Assert.Equal(0.5f, slider.Value);
		slider.Value = 1;
		Tap("Calibration");
		Assert.Equal(1f, PlayerPrefs.GetFloat("tchInputcal"));
		Tap("Controls");
		// Back on tilt, the saved 0.8 is 0 on its scale again.
		Assert.Equal(0, slider.Value);
	}

	[Fact]
	public void SoundFXOffSilencesThePressSound()
	{
		OpenMenu();
		AudioSource press = Find<AudioSource>("PressSound");
		// The press sound is checked right after the Play tap: with SoundFX off it must stay
		// silent, and once SoundFX is on again it plays.
		Tap("SoundFX");
		Tap("PlayButton");
		Assert.False(press.isPlaying);
		Tap("SoundFX");
		Tap("PlayButton");
		Assert.True(press.isPlaying);
	}
}
