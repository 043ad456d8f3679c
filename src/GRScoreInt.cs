/*
 * An int score kept in PlayerPrefs; Get returns null when the key is absent.
 */
using UnityEngine;

public class GRScoreInt {
	public int score;

	public static GRScoreInt Get(string key) {
		if(!PlayerPrefs.HasKey(key))
			return null;
		GRScoreInt s = new GRScoreInt();
		s.score = PlayerPrefs.GetInt(key);
		return s;
	}

	public void Save(string key) {
		PlayerPrefs.SetInt(key, score);
	}
}
