/*
 * Switches the ball to slowdown speed while it is inside this trigger and back to normal when it
 * leaves.
 */
using UnityEngine;

public class SectionSlowdown : MonoBehaviour {
	
	void OnTriggerEnter( Collider other ) {
		if( other.gameObject == BowlingBall.instance.gameObject )
			BowlingBall.instance.SpeedSlowdown();
	}
	
	void OnTriggerExit( Collider other ) {
		if( other.gameObject == BowlingBall.instance.gameObject )
			BowlingBall.instance.SpeedNormal();
	}
}
