/*
 * Holds a purchase in static fields that a ball or level entry fills in before opening its panel.
 * BuyLevel and BuyBall check the coins again, set the paid flag, deduct and save the coins, then
 * tell the entry it is unlocked.
 */
using UnityEngine;

public class CoinLevelBuy : MonoBehaviour {
	
	public static int currentCoinCost;
	public static string currentLevelName;
	public static LevelSelectRadio levelRadio;
	public static BallLoadPrefab ballRadio;
	
	public static UIPanelManager panelManager;
	public static string displayText;
	
	private void BuyLevel (){
	
		GRScoreInt coins = GRScoreInt.Get("coins");
		if(coins == null)	coins = new GRScoreInt();
		
		// If the coins are now short, nothing changes.
		if(coins.score >= currentCoinCost){
			PlayerPrefs.SetInt(currentLevelName+"paidLevel", 1 );
			coins.score -= currentCoinCost;
			coins.Save("coins");
			levelRadio.Unlocked();
		}
	
	}
	
	private void BuyBall (){
	
		GRScoreInt coins = GRScoreInt.Get("coins");
		if(coins == null)	coins = new GRScoreInt();
		
		if(coins.score >= currentCoinCost){
			// Writes the same key that BallLoadPrefab.Start reads, so the ball stays unlocked on
			// later loads.
			PlayerPrefs.SetInt(currentLevelName+"paidBall", 1 );
			coins.score -= currentCoinCost;
			coins.Save("coins");
			ballRadio.Unlocked();
			panelManager.Dismiss(UIPanelManager.MENU_DIRECTION.Backwards);
		}
	}

}
