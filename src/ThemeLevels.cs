/*
 * Counts the coin, gem and pin stars earned across a theme's level buttons and shows them as a
 * percentage of three per level.
 */
using UnityEngine;
using System.Collections;

public class ThemeLevels : MonoBehaviour {

	public UIRadioBtn [] levels;
	public LevelStars [] stars;
	float starCount;
	float totalStars;
	public SpriteText percentText;
	
	public GameObject lockImage;
	public GameObject coinImage;
	
	public UIButton playButton;
	public UIButton coinUnlockButton;
	public UIButton notEnoughCoinsButton;
	public CoinCount coinCount;
	

	// Use this for initialization
	void Start () {
		starCount = 0;
		totalStars = levels.Length * 3;
		StartCoroutine(DelayedStart());
	}
	
	// Put calls of things that need to be executed a short time after start
	IEnumerator DelayedStart() {
		yield return 0;
		
		// The stars array is replaced by the LevelStars found under each level button, one per
		// level, after a one-frame wait.
		stars = new LevelStars[levels.Length];
		for( int i = 0; i < levels.Length; ++i ) {
			stars[i] = levels[i].gameObject.GetComponentInChildren<LevelStars>();
			
			if( stars[i].coinOn )
				starCount += 1;
			
			if( stars[i].gemOn )
				starCount += 1;
			
			if( stars[i].pinOn )
				starCount += 1;
		}
		
		// The cast truncates: 4 levels allow 12 stars, and 7 earned give 58.33, shown as 58%.
		int percent = (int)(starCount/totalStars * 100.0f);
		percentText.Text = percent + "%";
	}
}
