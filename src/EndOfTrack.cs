/*
 * Runs the end-of-game sequence when the bowling ball enters this trigger. It freezes the follow
 * camera, waits, then hides the ball and blends the camera to the GameOverPosition transform and
 * field of view. Next it waits until the score manager reports that the last pin set has scored.
 * CalculateResults then records the highscore, play counters and per-level star flags, fills the
 * recap panel and adds credits. After that the music stops, an optional highscore animation plays
 * and the recap is shown. With no end position, it loads the main menu after a delay instead.
 */
using UnityEngine;
using System.Collections;


public class EndOfTrack : MonoBehaviour
{
	public GameOverPosition gameOverPos;
	private Transform cameraEndPosition;
	private float timeMult;
	private float cameraMoveSeconds = 1f;
	public GameOverHighScoreAnim highScoreAnim;
	private bool isNewHighscore;
	private bool isNewAchievement;

	void Start ()
	{
	    cameraEndPosition =  gameOverPos.transform;
		// With cameraMoveSeconds of 1, t grows by deltaTime each frame, so the blend lasts about
		// one second.
		timeMult = 1f/ cameraMoveSeconds;
	}

	void OnTriggerEnter (Collider other)
	{

	    if (other.gameObject.Equals (BowlingBall.instance.gameObject))
	    {
	        BallFollowCamera.instance.freezeCamera = true;

	        if (cameraEndPosition != null)
	        {
	            // The frozen camera stays where it is while the end sequence waits.
	            StartCoroutine (ZoomToCameraPosition ());
	        }
	        else
	        {
	            StartCoroutine (TempGoToMain ());
	        }
	    }
	}

	IEnumerator ZoomToCameraPosition ()
	{
		yield return new WaitForSeconds (2.5f);

		BowlingBall.instance.BallActive (false);
		BowlingBall.instance.BallHide (true, true);

		float t = 0;
		// Each frame lerps from the camera's current pose rather than its starting pose, so the
		// motion eases in. For example, at t = 0.5 the camera covers half of the remaining
		// distance.
		while (t <= 1)
		{
			BallFollowCamera.instance.transform.position = Vector3.Lerp (BallFollowCamera.instance.transform.position, cameraEndPosition.position, t);

			BallFollowCamera.instance.transform.rotation = Quaternion.Lerp (BallFollowCamera.instance.transform.rotation, cameraEndPosition.rotation, t);

			Camera.main.fieldOfView = Mathf.Lerp (Camera.main.fieldOfView, gameOverPos.gameOverfieldOfView, t);

			yield return 0;

			t += Time.deltaTime* timeMult ;
		}

		// The loop can exit with t just over 1 without an exact final step, so the end pose and
		// field of view are set outright.
		BallFollowCamera.instance.transform.position = cameraEndPosition.position;
		BallFollowCamera.instance.transform.rotation = cameraEndPosition.rotation;
		Camera.main.fieldOfView = gameOverPos.gameOverfieldOfView;


	    // Results are calculated only after the last pin set is scored, so the score totals are
	    // final.
	    while (!ScoreManager.instance.lastPinSetScored)
	    {
	        yield return 0;
	    }

		CalculateResults ();

		SceneBase.instance.PlayMusic (false);

		// The recap waits one extra second while the highscore animation starts.
		if (isNewHighscore && highScoreAnim)
		{
			highScoreAnim.StartHighScoreAnim ();
			yield return new WaitForSeconds (1f);
		}


		InGameHUD.instance.ShowRecap ();

		// The highscore and achievement objects are hidden one frame after ShowRecap.
		yield return 0;

		// The highscore object stays visible only when this game set a new highscore.
		InGameHUD.instance.highscoreObj.Hide (!isNewHighscore);
		InGameHUD.instance.achievementObj.Hide (!isNewAchievement);
	}

	IEnumerator TempGoToMain ()
	{
		yield return new WaitForSeconds (3.2f);
		Application.LoadLevel ("MainMenu");
	}

	void CalculateResults ()
	{
		isNewHighscore = false;
		isNewAchievement = false;
		if (ScoreManager.instance.IsHighscore ())
		{
			ScoreManager.instance.SetAsNewHighScore ();
			isNewHighscore = true;
	    } 


		// games played
		var name = Application.loadedLevelName + "played";
		// GetInt returns 0 for a missing key, so the first play of a level stores 1.
		var numberPlayed = PlayerPrefs.GetInt (name);
		numberPlayed++;
		PlayerPrefs.SetInt (name, numberPlayed);

		var numberGamesPlayed = PlayerPrefs.GetInt ("gamesPlayed");
		numberGamesPlayed++;
		PlayerPrefs.SetInt ("gamesPlayed", numberGamesPlayed);

		// coins during game
		if (CoinManager.instance.CollectedAllCoins ())
		{
			var coinstar = Application.loadedLevelName + "coinstar";
			PlayerPrefs.SetInt (coinstar, 1);
		}

		// gems during game
		if (PickupGem.pickupGemCount == 3)
		{
			var gemstar = Application.loadedLevelName + "gemstar";
			PlayerPrefs.SetInt (gemstar, 1);
		}

		// strikes during game
		if (PinSet.strikeCount == 10)
		{
			var strikestar = Application.loadedLevelName + "strikestar";
			PlayerPrefs.SetInt (strikestar, 1);
		}



		// fill in panel stuff
		InGameHUD.instance.coinsNumber.Text = ScoreManager.instance.scoreCoins + "";
		InGameHUD.instance.gemsNumber.Text = ScoreManager.instance.scoreGems + "";
		InGameHUD.instance.pinNumber.Text = ScoreManager.instance.scorePins +"";
		InGameHUD.instance.penaltyNumber.Text =ScoreManager.instance.scorePenalty + "";
		InGameHUD.instance.totalNumber.Text = ScoreManager.instance.GetScore () + "";

		// Integer division sets the credits. For example, a score of 2,350 earns 23 credits.
		int totalScore = ScoreManager.instance.GetScore () / 100;

		// earn credits
		var coinsEarned = GRScoreInt.Get ("coins");
		// With no saved "coins" record, a new one starts from its default score before the credits
		// are added.
		if (coinsEarned == null)
			coinsEarned = new GRScoreInt ();
		
		coinsEarned.score += totalScore;
		coinsEarned.Save ("coins");

	    InGameHUD.instance.creditsEarnedNumber.Text = totalScore + "";

	} 
}
