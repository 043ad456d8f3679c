/*
 * When the ball enters, adds power units of velocity along this object's local x axis.
 * VelocityChange applies this at once and ignores mass.
 */
using UnityEngine;

public class OnPathSpeedUp : MonoBehaviour
{
    public float power = 15.0f;
    Vector3 directionVect = new Vector3(1, 0, 0);


    void OnTriggerEnter( Collider other )
    {
        if (other.gameObject.Equals( BowlingBall.instance.gameObject) )
        {
            other.rigidbody.AddForce( transform.TransformDirection(directionVect) * power, ForceMode.VelocityChange);
        }
    }
}
