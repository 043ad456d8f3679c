/*
 * When the ball enters this trigger, plays logAnim and spins logObject about its local x axis for
 * as long as the animation runs. On respawn, logGroup's start position is restored.
 */
using UnityEngine;
using System.Collections;


public class LogTrigger : RespawnArrayObject {

	public Animation logAnim;
	public Transform logObject;
	private Vector3 logStartPos;
	public GameObject logGroup;
	/// <summary>
	/// Degrees per second; the negative sign reverses the spin direction.
	/// </summary>
	public float rotateSpeed = -160f;

	void Start ()
	{
        RespawnManager.instance.AddToRespawnList(this);
		logStartPos = logGroup.transform.position;
		
	}

	public override void OnRespawn()
	{
		logGroup.transform.position = logStartPos;
	}
	
	
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.Equals (BowlingBall.instance.gameObject))
		{
			// play log sequence
			logAnim.Play ();
			// Each entry starts another spin loop, so overlapping entries add their rotations
			// together.
			StartCoroutine (WaitForAnim());
			
		}
	}

	IEnumerator WaitForAnim ()
	{
		while (logAnim.isPlaying)
		{
			logObject.Rotate (Vector3.right* Time.deltaTime * rotateSpeed);
			yield return 0;
		}

	}
}
