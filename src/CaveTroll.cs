/*
 * Acts as a troll obstacle that kicks the ball. When the ball enters its trigger, it plays a kick,
 * holds the ball at ballMatchPosition for about a second, then launches it forward. It registers
 * with RespawnManager, and on respawn it replaces itself with respawnObject.
 */
using UnityEngine;
using System.Collections;

public class CaveTroll : RespawnArrayObject {

	public GameObject respawnObject;
	public Transform ballMatchPosition;
	
	Vector3 forwardForce;
	float kickPower = 20;
	
	void Start(){
		RespawnManager.instance.AddToRespawnList(this);
		animation.Play("ambient");
		// Worked out once from the facing at Start: 20 units per second along forward.
		forwardForce = transform.TransformDirection(Vector3.forward) * kickPower;
	}
	
	override public void OnRespawn(){
		if(respawnObject){
			Instantiate(respawnObject, transform.position, transform.rotation);
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject == BowlingBall.instance.gameObject){
			animation.CrossFade("kick");
			// Removing the collider means the kick can happen only once.
			Destroy(collider);
			StartCoroutine(KickMatch());
		}
	}
	
	IEnumerator KickMatch(){
		yield return new WaitForSeconds(0.2f);
		BowlingBall.instance.BallActive(false);
		
		BowlingBall.instance.transform.position = ballMatchPosition.position;
		
		yield return new WaitForSeconds(1.0f);
		
		BowlingBall.instance.BallActive(true);
		// Clearing the velocity means the launch below sets the ball's velocity exactly.
		BowlingBall.instance.rigidbody.velocity = Vector3.zero;
		
		yield return 0;
		
		SoundManager.PlaySoundFX(this.gameObject);
		
		Vector3 upForce = Vector3.up * 2;
		// VelocityChange ignores mass, so the ball gains forwardForce plus 2 units per second
		// upward.
		BowlingBall.instance.rigidbody.AddForce(forwardForce + upForce, ForceMode.VelocityChange);

	}

}
