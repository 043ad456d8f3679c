/*
 * Runs the level's heads-up display: the recap fields, strike and TNT messages, pause menu and
 * jump button, plus a full-screen fade. Start moves the jump button to the side the input settings
 * choose. RespawnFade darkens and then lightens the screen over fadeSeconds each way. The buttons'
 * tap methods hand jump to the ball and pause, restart and quit to SceneBase.
 */
using UnityEngine;
using System.Collections;

public class InGameHUD : MonoBehaviour {
	public static InGameHUD instance;

	public SpriteText coinsNumber;
	public SpriteText gemsNumber;
	public SpriteText pinNumber;
	public SpriteText penaltyNumber;
	public SpriteText totalNumber;
	public SpriteText creditsEarnedNumber;
	public SpriteBase highscoreObj;
	public SpriteBase achievementObj;
	public GameObject recapObj;
	public GUIMessageEffect strikeMessage;
	public GUIMessageEffect tntMessage;
	public UIButton jumpButton;
	public GameObject pauseMenu;
	public Texture2D fadeTexture;
	public float fadeSeconds = 0.5f;

	private GUIEffects fade;

	void Awake() {
		if(!instance) instance = this;
		fade = new GUIEffects();
		fade.FadeOutNow();
	}

	void Start() {
		Vector3 pos = jumpButton.transform.localPosition;
		pos.x = InputControl.IsJumpOnRight() ? Mathf.Abs(pos.x) : -Mathf.Abs(pos.x);
		jumpButton.transform.localPosition = pos;
	}

	/// <summary>
	/// Fades to dark and back; returns the seconds until dark.
	/// </summary>
	public float RespawnFade() {
		StartCoroutine(DoRespawnFade());
		// Returned as soon as the coroutine starts; the fade back begins after the same interval.
		return fadeSeconds;
	}

	IEnumerator DoRespawnFade() {
		fade.FadeIn(1 / fadeSeconds);
		yield return new WaitForSeconds(fadeSeconds);
		fade.FadeOut(1 / fadeSeconds);
	}

	void OnGUI() {
		fade.BeginEffects();
		if(fadeTexture) GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
		fade.EndEffects();
	}

	public void ShowRecap() {
		recapObj.SetActiveRecursively(true);
	}

	public void PlayStrike() {
		strikeMessage.PlayAnim();
	}

	public void PlayTNT() {
		tntMessage.PlayAnim();
	}

	void PauseGameBroadcast() {
		pauseMenu.SetActiveRecursively(true);
	}

	void ResumeGameBroadcast() {
		pauseMenu.SetActiveRecursively(false);
	}

	// Tapped by the HUD's buttons.
	void JumpButtonPressed() {
		BowlingBall.instance.Jump();
	}

	void PauseResumeButtonPressed() {
		SceneBase.instance.PauseResumeButtonPressed();
	}

	void RestartGame() {
		SceneBase.instance.RestartGame();
	}

	void QuitLevel() {
		SceneBase.instance.QuitLevel();
	}
}
