/*
 * Launches the ball up and along this object's forward axis when it enters the trigger, then
 * explodes the linked barrel and removes this top.
 */
using UnityEngine;

public class TNTBarrelTop : MonoBehaviour {
	public TNTBarrel barrel;
	
	public float upPower = 5000;
	public float forwardPower = 5000;
	
	void OnTriggerEnter( Collider other ) {
		if( other.gameObject == BowlingBall.instance.gameObject ) {
			InGameHUD.instance.PlayTNT();
			
			// Zeroing velocity first makes the launch the same whatever speed the ball arrived
			// with.
			BowlingBall.instance.rigidbody.velocity = Vector3.zero;
			BowlingBall.instance.rigidbody.AddForce( Vector3.up * upPower );
			BowlingBall.instance.rigidbody.AddForce( transform.TransformDirection( Vector3.forward ) * forwardPower );
			
			if( barrel )
				barrel.Explode();
			
			Destroy( gameObject );
		}
	}
}
