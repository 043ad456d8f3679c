/*
 * Reads three saved flags for the parent level, keyed by its name plus "coinstar", "gemstar" or
 * "strikestar", and for each flag equal to 1 plays that sprite's "on" animation (if assigned) and
 * sets the matching bool.
 */
using UnityEngine;

public class LevelStars : MonoBehaviour
{
	public SpriteBase coins;
	public SpriteBase gems;
	public SpriteBase pins;
	
	public bool		coinOn = false;
	public bool		gemOn = false;
	public bool		pinOn = false;
	
	// Use this for initialization
	void Start ()
	{
		// A missing key reads as 0, so only a stored 1 turns a flag on.
		coinOn = false;
		gemOn = false;
		pinOn = false;
		
		string coinStr = transform.parent.gameObject.name + "coinstar";
		int coinsOn = PlayerPrefs.GetInt(coinStr);
		
		if (coinsOn == 1)
		{
			if (coins != null)
			{
				coins.PlayAnim("coinon");
			}
			coinOn = true;
		}
		
		
		string gemStr = transform.parent.gameObject.name + "gemstar";
		int gemsOn = PlayerPrefs.GetInt(gemStr);
		
		if (gemsOn == 1)
		{
			if (gems != null)
			{
				gems.PlayAnim("gemon");
			}
			gemOn = true;
		}
		
		
		string strikeStr = transform.parent.gameObject.name + "strikestar";
		int pinsOn = PlayerPrefs.GetInt(strikeStr);
		
		if (pinsOn == 1)
		{
			if (pins != null)
			{
				pins.PlayAnim("pinon");
			}
			pinOn = true;
		}
	}
}
