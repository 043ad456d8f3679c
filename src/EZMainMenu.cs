/*
 * Runs the main menu. It resets the time scale and sets up email subscription. If the player has
 * already subscribed, it hides the get-coins button. It shows an ad after a frame and draws two
 * text fields at world anchors. A successful subscription grants bonus coins and stores a flag so
 * the reward is given once.
 */
using UnityEngine;
using System.Collections;

public class EZMainMenu : MonoBehaviour {

	public EmailSubscribe emailSubscribe;
	public GameObject getCoinsButton;
	public SpriteText earnedLogo;
	
	public bool debugDeleteData = false;
	
	public Transform mailNamePos;
	public Transform mailEmailPos;
	public GUIStyle textBox;

	public SpriteText emailErrorMessage;
	
	public UIPanelManager emailPanelManager;
	
	string mailName = string.Empty;
	string mailEmail = string.Empty;
	
	 public static string currentLeaderBoard = string.Empty;

	void Start() {	
		// Returns the time scale to normal in case an earlier scene changed it.
		Time.timeScale = 1.0f;
		
		// When enabled, this wipes all saved progress, coins and choices.
		if(debugDeleteData)
			PlayerPrefs.DeleteAll();
			
		emailSubscribe.Setup("YOUR_API_KEY","YOUR_LIST_ID");
		
		// The callback sets this flag on a successful subscription. From then on the button is
		// removed and the earned logo is shown.
		if(PlayerPrefs.GetInt("emailsubmit") == 1){
		
			Destroy(getCoinsButton);
			earnedLogo.Hide(false);
		}
		
		StartCoroutine(DelayShowAd());
	 }
	 
	 IEnumerator DelayShowAd(){
		// Waits one frame before showing the ad.
		yield return 2;
		
		AdController.ShowAd();
	 }
	 

	public void ShowMoreGames() {
	}

	public void ShowLeaderboard() {
	}

	public void ShowAchievements() {
	}
	
	void OnGUI(){
		
		Vector3 pos = Camera.main.WorldToScreenPoint(mailNamePos.transform.position);
		
		// WorldToScreenPoint measures y from the bottom, while GUI measures it from the top, so y
		// is flipped. The field is centered on the anchor at the background's width and takes at
		// most 30 characters.
		mailName = GUI.TextField(new Rect(pos.x - textBox.normal.background.width/2, Screen.height-pos.y, textBox.normal.background.width, 20), mailName, 30, textBox);
		
		pos = Camera.main.WorldToScreenPoint(mailEmailPos.transform.position);
		// Uses the same placement for the email field, which takes at most 50 characters.
		mailEmail = GUI.TextField(new Rect(pos.x - textBox.normal.background.width/2, Screen.height-pos.y, textBox.normal.background.width, 20), mailEmail, 50, textBox);
	
	}
	
		
	public void AddEmailSubscriber(){
		emailSubscribe.AddSubscriber(mailName, mailEmail, new EmailSubscribeResult(EmailSubscribeResultCallback));
	}
	
	public void EmailSubscribeResultCallback(string message)
	{
		
		// The result is matched by exact string. Success grants the coins and closes the panel,
		// "Invalid email address" shows an address error, and any other message shows a network
		// error.
		if(message == "Success"){
			GRScoreInt coins = GRScoreInt.Get("coins");
			if(coins == null)	coins = new GRScoreInt();
			
			coins.score += Prefs.EMAIL_SUBSCRIPTION_COIN_BONUS;
			coins.Save("coins");
	
			PlayerPrefs.SetInt("emailsubmit", 1);
			
			Destroy(getCoinsButton);
			
			emailPanelManager.Dismiss();
			
		}else if (message == "Invalid email address"){
			emailErrorMessage.Hide(false);
			emailErrorMessage.Text = StringTable.Get(Strings.EMAIL_ADDRESS_ERROR);
		}else{
			
			emailErrorMessage.Hide(false);
			emailErrorMessage.Text = StringTable.Get(Strings.EMAIL_NET_ERROR);
		
		}
		
	}

}
