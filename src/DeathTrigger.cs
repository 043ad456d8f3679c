/*
 * Sends the ball back to its section's restart point when it enters this trigger. The coroutine
 * hides and disables the ball and plays an optional death effect. It then fades the HUD and, once
 * dark, broadcasts OnRespawn and moves the ball and camera to the restart transforms. After the
 * same fade time again it re-enables the ball and the camera follow.
 */
using UnityEngine;
using System.Collections;

public class DeathTrigger : MonoBehaviour {
	public GameObject deathEffect;
	
	void OnTriggerEnter( Collider other ) {
		if( other.gameObject == BowlingBall.instance.gameObject ) {
			StartCoroutine( StartDeath() );
		}
	}
	
	IEnumerator StartDeath() {
		BowlingBall.instance.BallActive( false );
		BowlingBall.instance.BallHide( true, true );
		
		GameObject effect = null;
		
		if( deathEffect ) {
			effect = Instantiate( deathEffect, BowlingBall.instance.transform.position, Quaternion.identity ) as GameObject;
			SoundManager.PlaySoundFX(effect);
		}
		
		//wait while death effect plays
		while (effect != null) {
			// Unity treats a destroyed object as null, so this loop waits one frame at a time
			// until the effect object is gone; with no deathEffect it is skipped.
			yield return 1;
		}
		
		float timeTillDark = InGameHUD.instance.RespawnFade();
		
		yield return new WaitForSeconds( timeTillDark );
		
		RespawnManager.instance.BroadcastMessage( "OnRespawn" );
		
		AttachmentRoot.instance.DeathReset();
		
		BallFollowCamera.instance.cameraActive = false;
		
		yield return 0;
		
		//set ball position to new restart position
		Vector3 newBallPos = SectionManager.CurrentSection().restartLocation.position;
		// Terrain height plus ballRadius rests the ball on the ground, e.g. terrain 3.0 and radius
		// 0.5 give y 3.5.
		Vector3 setToPos = new Vector3( newBallPos.x, LevelTerrain.SampleHeight( newBallPos ) + BowlingBall.instance.ballRadius, newBallPos.z );
		BowlingBall.instance.transform.position = setToPos;
		
		//set camera
		Camera.main.transform.position = SectionManager.CurrentSection().restartCameraLocation.position;
		Camera.main.transform.rotation = SectionManager.CurrentSection().restartCameraLocation.rotation;
		
		BowlingBall.instance.BallHide( false, false );
		
		yield return new WaitForSeconds( timeTillDark );
			
		BowlingBall.instance.rigidbody.Sleep();
		
		yield return new WaitForSeconds( 0.2f );
		
		BowlingBall.instance.BallActive( true );
		BallFollowCamera.instance.cameraActive = true;
	}
}
