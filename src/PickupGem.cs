using UnityEngine;

public class PickupGem : MonoBehaviour {
	/// <summary>
	/// Gems picked up this level; ScoreManager resets it at level start.
	/// </summary>
	public static int pickupGemCount;

	public int points = 100;
	public GameObject soundPrefab;

	void OnTriggerEnter(Collider other) {
		if(other.gameObject == BowlingBall.instance.gameObject) {
			pickupGemCount++;
			ScoreManager.instance.AddToScore(points, 1);
			if(soundPrefab)
				Instantiate(soundPrefab, transform.position, transform.rotation);
			Destroy(gameObject);
		}
	}
}
