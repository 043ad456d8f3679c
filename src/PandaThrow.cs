/*
 * A respawnable panda that grabs and throws the ball. On trigger entry it deactivates the ball,
 * pins it to ballMatchPosition while the grab animation plays, then reactivates it with zero
 * velocity. A frame later it plays a sound and launches the ball along the panda's left with an
 * upward boost. OnRespawn swaps in a fresh copy.
 */
using UnityEngine;
using System.Collections;

public class PandaThrow : RespawnArrayObject
{
    const string throwAnim = "panda_grabball";
    public Transform ballMatchPosition;

    Vector3 forwardForce;
    public GameObject respawnObject;


    float throwTime = 0.37f;

    void Start()
    {
        // Computed once at Start, so later rotation of the panda does not change the throw
        // direction.
        forwardForce = transform.TransformDirection(Vector3.left) * 5.3f;
        RespawnManager.instance.AddToRespawnList(this);
    }

    public override void OnRespawn()
    {
        // Without respawnObject, respawn leaves this panda unchanged.
        if (respawnObject)
        {
            Instantiate(respawnObject, transform.position, transform.rotation);

            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.Equals(BowlingBall.instance.gameObject))
        {

            BowlingBall.instance.BallActive(false);
            BowlingBall.instance.transform.position = ballMatchPosition.position;

            animation.CrossFade(throwAnim);
            // Clamp holds the last frame, so the panda stays in its end pose.
            animation.wrapMode = WrapMode.Clamp;

            StartCoroutine(ThrowMatch());
        }
    }

    IEnumerator ThrowMatch()
    {
        float t = 0;

        while (t < throwTime)
        {
            // Re-pinned every frame so the ball follows the animated hand for 0.37 seconds.
            BowlingBall.instance.transform.position = ballMatchPosition.position;
            yield return 0;
            t += Time.deltaTime;
        }

        BowlingBall.instance.BallActive(true);
        BowlingBall.instance.rigidbody.velocity = Vector3.zero;

        yield return 0;

        SoundManager.PlaySoundFX(gameObject);

        var upForce = Vector3.up * 10;
        // Combines a 5.3 sideways push and a 10 upward push into one instant velocity change.
        BowlingBall.instance.rigidbody.AddForce(forwardForce + upForce, ForceMode.VelocityChange);
    }
}
