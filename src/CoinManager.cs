/*
 * Counts coins placed in the level and coins picked up; all collected when equal.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour {
	public static CoinManager instance;

	public int totalCoins;
	public int collectedCoins;

	void Awake() {
		if(!instance) instance = this;
	}

	public bool CollectedAllCoins() {
		return collectedCoins == totalCoins;
	}
}
