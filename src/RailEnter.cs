/*
 * When anything on layer 8 touches this object, the ball is put on the linked spline at the rail
 * time nearest its position. RailSpline calls ExitRail when the rail ends.
 */
using UnityEngine;
using System.Collections;

public class RailEnter : MonoBehaviour {
	public RailSpline spline;
	
	private bool enterEnabled = true;

	void OnTriggerEnter(Collider c) {
		if(c.gameObject.layer == 8)
			DoSplineEnter();
	}
	void OnCollisionEnter(Collision c) {
		if(c.gameObject.layer == 8)
			DoSplineEnter();
	}

	void DoSplineEnter() {
		if(enterEnabled) {
			float railTime = spline.FindPositionInSpline();
			BowlingBall.instance.PutOnRail(spline, railTime);
		}
	}
	
	public void ExitRail() {
		StartCoroutine( DoExitRail() );
	}
	
	IEnumerator DoExitRail() {
		// For 1.5 seconds every contact is ignored, so the ball is not put straight back on the
		// rail.
		enterEnabled = false;
		yield return new WaitForSeconds(1.5f);
		enterEnabled = true;
	}
}
