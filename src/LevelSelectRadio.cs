using UnityEngine;
using System.Collections;

// Level select radio button.  sets proper level name to be loaded into the current level name var
// finally initiates a load level
public class LevelSelectRadio : MonoBehaviour {

	/// <summary>
	/// Prefix of the PlayerPrefs key that holds the chosen level for each gallery; Awake appends
	/// the parent object's name.
	/// </summary>
	private const string SELECTED_LEVEL_STR = "levelGrpSel";
	/// <summary>
	/// Used as the denominator of the score text, so a best of 3200 reads "3200/5500".
	/// </summary>
	public string			MAX_HIGHSCORE = "5500";
	
	public SpriteBase selectedObject;
	public PlayButton levelLoader;
	public string levelStr = "0";
	public SpriteText levelNumber;
	public SpriteText scoreNumber;
	public string highscoreStr = string.Empty;
	
	private UIRadioBtn radio;
	private string		radioID = string.Empty;
	
	public bool 		disable = false;
	
	public int 			coinCost = 0;
	public bool 		coinLocked = false;
	public ThemeLevels 	themeLevel;
	private LevelGallery levelGallery;
	
	// sprite to show how much it costs to unlock the level!
	private GameObject coinSprite;
	
	// Use this for initialization
	void Awake()
	{
		// Runs before OnEnable, so radio and radioID are ready when RadioSetup first reads them.
		radio = (UIRadioBtn)gameObject.GetComponent("UIRadioBtn");
		
		// setup the id string
		radioID = SELECTED_LEVEL_STR + transform.parent.gameObject.name;
	}
	void Start ()
	{
		// Only Unlocked uses levelGallery.
		levelGallery = (LevelGallery)transform.parent.gameObject.GetComponent("LevelGallery");
		
		if (disable == true)
		{
			radio.controlIsEnabled = false;
			// destroy all sprites of us!!
			Transform[]		objects = gameObject.GetComponentsInChildren<Transform>();
			foreach(Transform obj in objects)
			{	
				// selectedObject gets reparented under whichever entry is selected, so it is
				// spared.
				if(obj.gameObject != gameObject && obj.gameObject != selectedObject.gameObject)
				{
					Destroy(obj.gameObject);
				}
			}
		}
		else
		{
			// A missing PlayerPrefs key reads as 0, so a priced level stays locked until its
			// "paidLevel" key holds a non-zero value.
			if (coinCost > 0)
			{
				// see if this one is paid for already..
				int	paid = PlayerPrefs.GetInt(gameObject.name + "paidLevel");
				
				if (paid == 0)
				{
					coinLocked = true;
					StartCoroutine(CoinRadio());
					// OnEnable restored the saved choice before the lock was known.
					if (radio.Value == true)
						RadioUpdated();
				}
			}
		}
	}
	
	/// <summary>
	/// Runs on every enable. It rebuilds the score text and restores this gallery's saved
	/// selection.
	/// </summary>
	void RadioSetup()
	{
		string	levelType = "default";
		
		// See if this radio is checked!!!!
		string saveName = PlayerPrefs.GetString(radioID);
		
		// With no saved score for this level, the text shows 0 out of the maximum.
		GRScoreInt	highScore = GRScoreInt.Get(gameObject.name + levelType + "lhs");
		
		if (highScore != null)
		{
			highscoreStr = highScore.score + "/" + MAX_HIGHSCORE;
		}
		else
		{
			highscoreStr = "0/"+MAX_HIGHSCORE;
		}
		
		

		if (saveName == levelStr)
		{
			radio.Value = true;
			RadioUpdated();	
		}
		else
		{
			// A missing key reads as an empty string, so with nothing saved the entry whose
			// levelStr is "1" becomes the default choice.
			if (saveName == string.Empty && levelStr == "1")
			{
				radio.Value = true;
				RadioUpdated();	
			}
			else
			{
				radio.Value = false;
			}
		}
	}
	
	void OnEnable()
	{
		RadioSetup();
	}
	
	
	/// <summary>
	/// Copies this entry's scene, number and score to the shared play button and labels, moves the
	/// marker here and saves the choice.
	/// </summary>
	void RadioUpdated()
	{
		if (disable == false)
		{
			levelLoader.scene = gameObject.name;
			
			levelNumber.Text = levelStr;
			
			
			scoreNumber.Text = highscoreStr;
			
			
			Vector3 pos = gameObject.transform.position;
			pos.z -= 1;
			if (selectedObject != null)
			{
				selectedObject.gameObject.transform.position = pos;
				selectedObject.gameObject.transform.parent = gameObject.transform;
				// Reset after reparenting so the marker doesn't carry over a scale from its
				// previous parent.
				selectedObject.gameObject.transform.localScale = Vector3.one;
			}
			

			// Saved on every selection, locked entries included.
			PlayerPrefs.SetString(radioID, levelStr);
			
			
			// Locked entries publish their cost, name and self through static CoinLevelBuy fields;
			// SetCoinText reads displayText from here.
			if (coinLocked == true)
			{
				// set our current coin cost and lvl name
				CoinLevelBuy.currentCoinCost = coinCost;
				CoinLevelBuy.currentLevelName = gameObject.name;
				CoinLevelBuy.levelRadio = this;
				CoinLevelBuy.displayText = StringTable.Get(Strings.UNLOCK_LEVEL, "%0", "" + coinCost );
				
				// disable play button
				if (themeLevel.playButton != null)
				{
					themeLevel.playButton.Hide(true);
					themeLevel.playButton.gameObject.collider.active = false;
				}
				
				// No saved coin score counts as zero coins.
				GRScoreInt		cScore = GRScoreInt.Get("coins");
				if (cScore == null)
					cScore = new GRScoreInt();
				
				// do we have enough coins?    just show the buttons, handle logic in the coin unlocks button
				if (cScore.score >= coinCost)
				{
					// Only one of the unlock and not-enough-coins buttons is shown and clickable
					// at a time. Coins equal to the cost count as enough.
					themeLevel.coinUnlockButton.Hide(false);
					themeLevel.coinUnlockButton.gameObject.collider.active = true;
					themeLevel.notEnoughCoinsButton.Hide(true);
					themeLevel.notEnoughCoinsButton.gameObject.collider.active = false;
				}
				else
				{
					themeLevel.coinUnlockButton.Hide(true);
					themeLevel.coinUnlockButton.gameObject.collider.active = false;
					themeLevel.notEnoughCoinsButton.Hide(false);
					themeLevel.notEnoughCoinsButton.gameObject.collider.active = true;
				}
			}
			else
			{
				// reenable play button if it's hidden
				if (themeLevel.playButton != null)
				{
					if (themeLevel.playButton.IsHidden() == true)
					{
						themeLevel.playButton.Hide(false);
					}
					if (themeLevel.playButton.gameObject.collider != null)
					{
						themeLevel.playButton.gameObject.collider.active = true;
					}
				}
				
				// hide unlock button
				if (themeLevel.coinUnlockButton != null)
				{
					themeLevel.coinUnlockButton.Hide(true);
					if (themeLevel.coinUnlockButton.gameObject.collider != null)
					{
						themeLevel.coinUnlockButton.gameObject.collider.active = false;
					}
				}
				
				// hide not enough coins button
				if (themeLevel.notEnoughCoinsButton != null)
				{
					themeLevel.notEnoughCoinsButton.Hide(true);
					if (themeLevel.notEnoughCoinsButton.gameObject.collider != null)
					{
						themeLevel.notEnoughCoinsButton.gameObject.collider.active = false;
					}
				}
			}
		}
	}
	
	IEnumerator LockRadio()
	{
		// wait until they're all in existance!
		yield return 2;
		
		radio.controlIsEnabled = false;
		// destroy all sprites of us!!
		Transform[]		objects = gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform obj in objects)
		{
			if(obj.gameObject != gameObject)
			{
				Destroy(obj.gameObject);
			}
		}	
		
		// add lock image if there is one
		if (themeLevel.lockImage != null)
		{
			GameObject		lockObj = (GameObject)Instantiate(themeLevel.lockImage, transform.position, transform.rotation);
			lockObj.transform.parent = transform;
		}
	}
	
	/// <summary>
	/// Runs a frame later, after other objects have started. It hides rather than destroys the
	/// sprites so that Unlocked can show them again.
	/// </summary>
	IEnumerator CoinRadio()
	{
		// wait until they're all in existance!
		yield return 2;
		
		
		// destroy the radio image and selected image!!
		SpriteBase[]		objects = gameObject.GetComponentsInChildren<SpriteBase>();
		foreach(SpriteBase obj in objects)
		{	
			if(obj.gameObject != gameObject && obj.gameObject != selectedObject.gameObject)
			{
				obj.Hide(true);
			}
		}
		
		
		// add coin image, and set the text!
		if (themeLevel.coinImage != null)
		{
			// Coin badge labelled with the cost; Unlocked destroys it.
			coinSprite = (GameObject)Instantiate(themeLevel.coinImage, transform.position, transform.rotation);
			coinSprite.transform.parent = transform;
			
			SpriteText st = coinSprite.GetComponentInChildren<SpriteText>();
			st.Text = "" + coinCost;
		}
		
	}
	
	/// <summary>
	/// Reverses CoinRadio and puts the play button back in place of the buy buttons. It does not
	/// write the "paidLevel" key.
	/// </summary>
	public void		Unlocked()
	{
		// unhide radio and stuff
		SpriteBase[]		objects = gameObject.GetComponentsInChildren<SpriteBase>();
		foreach(SpriteBase obj in objects)
		{	
			if(obj.gameObject != gameObject && obj.gameObject != selectedObject.gameObject)
			{
				obj.Hide(false);
			}
		}
		if (coinSprite != null)
		{
			Destroy(coinSprite);
		}
		
		coinLocked = false;
		
		// enable play button
		themeLevel.playButton.Hide(false);
		themeLevel.playButton.gameObject.collider.active = true;
		
		// hide unlock button
		themeLevel.coinUnlockButton.Hide(true);
		themeLevel.coinUnlockButton.gameObject.collider.active = false;
		
		// hide not enough coins button
		themeLevel.notEnoughCoinsButton.Hide(true);
		themeLevel.notEnoughCoinsButton.gameObject.collider.active = false;
		
		coinLocked = false;
		
		// update total coin amount ..
		themeLevel.coinCount.SetCoinText();
		
		// Lets the gallery re-check its own unlock state now that this level is open.
		levelGallery.CheckGalleryUnlock();
	}
	
	
}
