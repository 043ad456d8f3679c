using UnityEngine;

// sets the sprite text object with the amount of coins for the current level
public class SetCoinText : MonoBehaviour
{
	private SpriteText	coinText;
	
	// Use this for initialization
	void Awake()
	{
		coinText = (SpriteText)gameObject.GetComponent("SpriteText");
	}
	
	void OnEnable()
	{
		// Read on every enable, because LevelSelectRadio replaces the text whenever a locked level
		// is selected.
		coinText.Text = CoinLevelBuy.displayText;
	}
}
