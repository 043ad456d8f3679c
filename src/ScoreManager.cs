using UnityEngine;

public class ScoreManager : MonoBehaviour {
	public static ScoreManager instance;

	public int scoreCoins, scoreGems, scorePins, scorePenalty;
	public int pinPoints = 30;
	/// <summary>
	/// Frame number of the level's last PinSet.
	/// </summary>
	public int lastFrame = 9;
	public bool lastPinSetScored;
	public int activeFrame;

	void Awake() {
		if(!instance) instance = this;
		// Gems are counted per level.
		PickupGem.pickupGemCount = 0;
	}

	public void SetActiveFrame(int frame) {
		activeFrame = frame;
	}

	public void AddFrameScore(int frame, int pinsDown) {
		AddToScore(pinsDown * pinPoints, 2);
		if(frame == lastFrame)
			lastPinSetScored = true;
	}

	/// <summary>
	/// type 0 coins, 1 gems, 2 pins, 3 penalty.
	/// </summary>
	public void AddToScore(int points, int type) {
		if(type == 0) scoreCoins += points;
		else if(type == 1) scoreGems += points;
		else if(type == 2) scorePins += points;
		else if(type == 3) scorePenalty += points;
	}

	public int GetScore() {
		return scoreCoins + scoreGems + scorePins + scorePenalty;
	}

	// The key LevelSelectRadio reads back for the level's high score.
	string HighscoreKey() {
		return Application.loadedLevelName + Prefs.GAMECENTER_DEFAULT_PLAYER + Prefs.PREF_HIGHSCORE;
	}

	public bool IsHighscore() {
		GRScoreInt saved = GRScoreInt.Get(HighscoreKey());
		return saved == null || GetScore() > saved.score;
	}

	public void SetAsNewHighScore() {
		GRScoreInt s = new GRScoreInt();
		s.score = GetScore();
		s.Save(HighscoreKey());
	}
}
