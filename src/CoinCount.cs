/*
 * Shows the saved coin total and refreshes it on start, on enable, and when SetCoinText is called.
 */
using UnityEngine;

public class CoinCount: MonoBehaviour {
	public SpriteText coinCount;

	void Start() {
			SetCoinText();
	}

	void OnEnable() {
			SetCoinText();
	}

	public void SetCoinText(){

		GRScoreInt coins = GRScoreInt.Get("coins");
		if(coins == null)	coins = new GRScoreInt();

		coinCount.Text = ""+coins.score+"";
	}
}
