/*
 * Builds one entry in the ball picker. It spawns the ball prefab as a scaled child and matches its
 * radio button to the saved "ballprefab" choice. If the ball has a coin cost and PlayerPrefs has
 * no paid flag for it, the entry is shown locked. Selecting a locked entry puts its cost and name
 * into CoinLevelBuy's static fields and opens an unlock panel or a not-enough-coins panel. After a
 * purchase, CoinLevelBuy calls Unlocked, which undoes the locked look, saves the choice and
 * refreshes the coin count.
 */
using UnityEngine;
using System.Collections;

public class BallLoadPrefab : MonoBehaviour {

	public GameObject ballPrefab;
	private GameObject ball;
	public Transform ballPos;
	
	public SelectedBallRotate selectedBall;
	UIRadioBtn radio;
	BallMesh bm;
	
	public int coinCost;
	[HideInInspector]
	public bool coinLocked;
	public BallCoinManager ballManager;
	
	BallGallery ballGallery;

	
	GameObject coinSprite;
	
	/// <summary>
	/// Awake replaces this with the prefab's name. The name prefixes the paid key (for example
	/// "Ball_redpaidBall") and is compared with the saved "ballprefab" string.
	/// </summary>
	string prefabName = "Ball_red";
	/// <summary>
	/// Factor applied to the spawned ball's localScale, so a scale of 1 becomes 75.
	/// </summary>
	float scaleValue = 75;
	
	/// <summary>
	/// Keeps the ball's shader from before CoinRadio swaps it, so Unlocked can put it back.
	/// </summary>
	Shader origShader;
	
	void Awake(){
		// Awake runs before Start, so the name is ready before Start reads any PlayerPrefs keys.
		prefabName = ballPrefab.gameObject.name;
		
	}

	void Start(){
	
		radio = (UIRadioBtn)gameObject.GetComponent("UIRadioBtn");
		


		ballGallery = (BallGallery)transform.parent.gameObject.GetComponent("BallGallery");

		if(ballPrefab){
			ball  = (GameObject)Instantiate(ballPrefab, ballPos.position, ballPos.rotation);
			// Parenting the ball to this entry makes it move and hide along with the entry.
			ball.transform.parent = gameObject.transform;
			ball.transform.localScale *= scaleValue;
		
			bm = (BallMesh)ball.GetComponent("BallMesh");
			SetIfSelected();
			StartCoroutine(RotateHighlight());
			
			if(coinCost > 0){
				// GetInt returns 0 for a missing key, so a ball that was never bought counts as
				// unpaid. CoinLevelBuy.BuyBall writes 1 to this key.
				int paid = PlayerPrefs.GetInt(prefabName+"paidBall");
				if(paid == 0){
					coinLocked = true;
					StartCoroutine(CoinRadio());

				}
			
			}
			
		
		}else{
			// With no prefab there is no ball to show, so the radio button is made unselectable.
			radio.controlIsEnabled = false;
		}
	
	}
	
	void SetIfSelected(){
	
	
		// OnEnable can run before Start has looked up radio, so the null check skips that early
		// call.
		if(radio){
			string s = PlayerPrefs.GetString("ballprefab");
			if(s == prefabName){
				radio.Value = true;
				selectedBall.ball = ball;
			}else{
			
				// With no saved choice yet, Ball_red counts as selected.
				if(s == string.Empty && prefabName == "Ball_red"){
					radio.Value = true;
					selectedBall.ball = ball;
				
				}else{
					radio.Value = false;
				}
			
			}
		}
	
	}
	
	void OnEnable(){
		// Runs again each time the entry is re-enabled, because another entry may have changed the
		// saved choice.
		SetIfSelected();
	}
	
	IEnumerator RotateHighlight(){
		// Waits one frame, then moves the highlight under this entry instead of the ball and tilts
		// it.
		yield return 0;
			
			bm.ballHighlight.transform.parent = transform;
			bm.ballHighlight.transform.Rotate(Vector3.forward * 90);
			bm.ballHighlight.transform.Rotate(Vector3.right * -30);
		
	}
	
	/// <summary>
	/// Always points the preview at this ball. When the ball is locked, it starts a purchase and
	/// does not save the choice.
	/// </summary>
	public void UpdateSelected(){
	
		selectedBall.ball = ball;
		
		if(coinLocked){
			CoinLevelBuy.currentCoinCost = coinCost;
			CoinLevelBuy.currentLevelName = prefabName;
			CoinLevelBuy.ballRadio = this;
			CoinLevelBuy.panelManager = ballManager.panelManager;
			// Puts the cost in place of "%0", so a cost of 50 shows "50".
			CoinLevelBuy.displayText = StringTable.Get(Strings.UNLOCK_BALL, "%0", ""+coinCost);
			GRScoreInt coins = GRScoreInt.Get("coins");
			if(coins == null)	coins = new GRScoreInt();
			
			
			// For example, with 40 coins and a cost of 50, the not-enough-coins panel opens
			// instead.
			if(coins.score >= coinCost){
				ballManager.panelManager.BringIn("BallUnlockPanel");
			}else{
				ballManager.panelManager.BringIn("NotEnoughCoinsPanel");
			
			}
			
		}else{
			PlayerPrefs.SetString("ballprefab", prefabName );
		}
	}
	
	
	IEnumerator CoinRadio(){
	
		// Yielding an integer waits one frame, whatever its value.
		yield return 2;
		
		// Switching to this transparent shader lets the 0.35 alpha below show the ball faded.
		Shader s = Shader.Find ("iPhone/Transparent/Vertex Color");
		origShader =	bm.renderer.material.shader;
		
	
		bm.renderer.material.shader = s;
		
		
		Color c = bm.renderer.material.color;
		c.a = 0.35f;
		bm.renderer.material.color = c;
		
		SpriteText[] texts;
		texts = gameObject.GetComponentsInChildren<SpriteText>();
			foreach(SpriteText t in texts){
				// GetComponentsInChildren also returns this object's own text, which stays
				// visible. Only child labels are hidden.
				if(t.gameObject != gameObject){
					t.Hide(true);
				}
			}
		
		if(ballManager.coinImage){
			// Adds the shared coin icon under this entry and writes the cost into its label.
			coinSprite = (GameObject)Instantiate(ballManager.coinImage, transform.position, transform.rotation);
			coinSprite.transform.parent = transform;
			SpriteText st =	coinSprite.GetComponentInChildren<SpriteText>();
			st.Text = ""+coinCost;
		
		}
	
	}
	
	
	/// <summary>
	/// Undoes what CoinRadio did once CoinLevelBuy.BuyBall has deducted the coins, then saves this
	/// ball as the chosen one.
	/// </summary>
	public void Unlocked(){
	
		Destroy(coinSprite);
		SpriteText[] texts = gameObject.GetComponentsInChildren<SpriteText>();
			foreach(SpriteText t in texts){
				if(t.gameObject != gameObject){
					t.Hide(false);
				}
			}
		
		
		PlayerPrefs.SetString("ballprefab", prefabName );
		
		
		bm.renderer.material.shader = origShader;
		
		coinLocked = false;
		
		ballManager.coinCount.SetCoinText();
		
		ballGallery.CheckGalleryUnlock();
	
	}
	

}
