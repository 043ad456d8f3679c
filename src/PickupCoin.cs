/*
 * A coin that counts itself into the level total on Start; touched by the ball, it scores its
 * points as coins and removes itself.
 */
using UnityEngine;

public class PickupCoin : MonoBehaviour {
	public int points = 10;
	public GameObject soundPrefab;

	void Start() {
		CoinManager.instance.totalCoins++;
	}

	void OnTriggerEnter(Collider other) {
		if(other.gameObject == BowlingBall.instance.gameObject) {
			ScoreManager.instance.AddToScore(points, 0);
			CoinManager.instance.collectedCoins++;
			if(soundPrefab)
				Instantiate(soundPrefab, transform.position, transform.rotation);
			Destroy(gameObject);
		}
	}
}
