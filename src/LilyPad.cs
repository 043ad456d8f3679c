/*
 * A respawnable pad that carries the ball and then launches it. On the first collision it
 * deactivates the ball, locks it to lockPosition and plays moveAnim. When the animation ends, it
 * releases the ball, pushes it up and along lockPosition's forward, and plays a jump sound.
 * OnRespawn re-arms the pad and resets the animation.
 */
using UnityEngine;
using System.Collections;

public class LilyPad : RespawnArrayObject
{
    public Transform lockPosition;
    public Animation moveAnim;

    /// <summary>
    /// Stays false after a launch, so later collisions are ignored until OnRespawn.
    /// </summary>
    bool canPlay;
    Vector3 startPos;

    float upPower = 3500f;
    float forwardPower = 3500f;
	/// <summary>
	/// Scales both pushes. For example, 2 gives 7000 up and 7000 forward.
	/// </summary>
	public float jumpPowerMultiplier = 1f;

    void Start()
    {
        canPlay = true;
        startPos = transform.position;
        
        RespawnManager.instance.AddToRespawnList(this);
    }
	
    void OnCollisionEnter( Collision other )
    {
        if (other.gameObject.Equals( BowlingBall.instance.gameObject) &&
            canPlay)
        {
            canPlay = false;

            BowlingBall.instance.BallActive(false);
            BowlingBall.instance.SetBallLock(lockPosition);

            moveAnim.Play ();

            StartCoroutine( WaitForAnim() );
        }
    }

    IEnumerator WaitForAnim()
    {
        // wait
        while (moveAnim.isPlaying)
        {
            yield return 0;
        }
        
        // extra force for push off
        BowlingBall.instance.SetBallLock(null);
        BowlingBall.instance.BallActive(true);
        BowlingBall.instance.rigidbody.AddForce(Vector3.up * (upPower*jumpPowerMultiplier) );
		// TransformDirection turns lockPosition's local forward into a world direction.
		BowlingBall.instance.rigidbody.AddForce(lockPosition.transform.TransformDirection(Vector3.forward) *(forwardPower*jumpPowerMultiplier));
		
		EffectBank.instance.PlayJumpSound (BowlingBall.instance.transform.position);

    }

    public override void OnRespawn()
    {
        // Moves the parent to the world position this object had at Start.
        transform.parent.position = startPos;
        canPlay = true;
        moveAnim.Stop();
        moveAnim.Rewind();
    }

}
