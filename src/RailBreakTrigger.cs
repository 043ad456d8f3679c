/*
 * When the ball enters, takes it off its rail, bumps it along bumpDirection, then destroys this
 * trigger object.
 */
using UnityEngine;

public class RailBreakTrigger : MonoBehaviour {
	public Vector3 bumpDirection = Vector3.zero;
	void OnTriggerEnter(Collider other) {
		if(other.gameObject == BowlingBall.instance.gameObject) {
			BowlingBall.instance.RailExitFromBump();
			BowlingBall.instance.BumpOffRail(bumpDirection, false);
			Destroy(this.gameObject);
		}
	}
}
