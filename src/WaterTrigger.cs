/*
 * Runs the same respawn sequence as DeathTrigger when the ball enters water. The differences are
 * that it always spawns the bank's splash at the water surface and also calls DeathStart on the
 * attachments before waiting.
 */
using UnityEngine;
using System.Collections;

public class WaterTrigger : MonoBehaviour {
	
	void OnTriggerEnter( Collider other ) {
		if( other.gameObject == BowlingBall.instance.gameObject ) {
			StartCoroutine( StartWater() );
		}
	}
	
	IEnumerator StartWater() {
		BowlingBall.instance.BallActive( false );
		BowlingBall.instance.BallHide( true, true );
		
		Vector3 pos = BowlingBall.instance.transform.position;
		// Half the trigger bounds height is added to its y position: a trigger at y 2 with bounds
		// 4 high places the splash at y 4.
		pos.y = transform.position.y + collider.bounds.size.y / 2.0f;
		GameObject splash = Instantiate( EffectBank.instance.waterSplashPrefab, pos, Quaternion.identity ) as GameObject;
		SoundManager.PlaySoundFX(splash);
		
		AttachmentRoot.instance.DeathStart();
		
		//wait while splash effect plays
		while (splash != null) {
			// Waits one frame at a time until the splash object destroys itself.
			yield return 0;
		}
		
		float timeTillDark = InGameHUD.instance.RespawnFade();
		
		yield return new WaitForSeconds( timeTillDark );
		
		RespawnManager.instance.BroadcastMessage( "OnRespawn" );
		
		AttachmentRoot.instance.DeathReset();
		
		BallFollowCamera.instance.cameraActive = false;
		
		yield return 0;
		
		//set ball position to new restart position
		Vector3 newBallPos = SectionManager.CurrentSection().restartLocation.position;
		Vector3 setToPos = new Vector3( newBallPos.x, LevelTerrain.SampleHeight( newBallPos ) + BowlingBall.instance.ballRadius, newBallPos.z );
		BowlingBall.instance.transform.position = setToPos;
		
		//set camera
		Camera.main.transform.position = SectionManager.CurrentSection().restartCameraLocation.position;
		Camera.main.transform.rotation = SectionManager.CurrentSection().restartCameraLocation.rotation;
		
		BowlingBall.instance.BallHide( false, false );
		
		yield return new WaitForSeconds( timeTillDark );
			
		// The rigidbody sleeps at the restart point, and 0.2 seconds later the ball and the camera
		// follow are switched back on.
		BowlingBall.instance.rigidbody.Sleep();
		
		yield return new WaitForSeconds( 0.2f );
		
		BowlingBall.instance.BallActive( true );
		BallFollowCamera.instance.cameraActive = true;
	}
}
