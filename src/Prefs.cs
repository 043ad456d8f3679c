using UnityEngine;

/// <summary>
/// PlayerPrefs keys and service IDs. Renaming a key string orphans values already saved under the
/// old one.
/// </summary>
public class Prefs {
	public const bool SHOW_ADS = true;
	public const string PREF_BALL_PREFAB_NAME = "ballprefab";
	public const string PREF_HIGHSCORE = "lhs"; //This value is the PLAYERPREFS have highest highscore (local only)
	public const string PREF_CURRENT_GAMECENTER_LEADERBOARD = "gcl"; //This value is when GAMECENTER is logged in, using the highscore
	public const string PREF_THEME_HIGHSCORE = "ths";
	public const string PREF_TOTAL_HIGHSCORE = "totalhs";
	
	public const string PREF_CURRENT_THEME = "theme";
	public const string PREF_COIN_COUNT = "coins";
	public const string PREF_SUBMITTED_EMAIL = "emailsubmit";
	public const string PREF_LEVEL_PLAYED = "played"; 
	public const string PREF_GAMES_PLAYED = "gamesPlayed";

	/* -- stars ----*/
	public const string PREF_STAR_COINS = "coinstar";
	public const string PREF_STAR_STRIKE = "strikestar";
	public const string PREF_STAR_GEM = "gemstar";
	
	/* -- purchases ---*/
	public const string PREF_PURCHASED_LEVEL = "paidLevel";
	public const string PREF_PURCHASED_BALL = "paidBall";
	
	// panel transitions
	public const string PREF_LAST_LEVEL_PANEL = "lastPanel";
	public const string PREF_GOTO_LEVEL_FROM_GAME = "gotoPanel";
	
	// first strike
	public const string PREF_FIRSTSTRIKE = "firststrike";
	
	public const string GAMECENTER_TOTAL_SCORE_ID = "db2.totalscore";
	public const string GAMECENTER_DEFAULT_PLAYER = "default";
	
	/// <summary>
	/// Coins given when the email submission is recorded.
	/// </summary>
	public const int EMAIL_SUBSCRIPTION_COIN_BONUS = 100;
}
