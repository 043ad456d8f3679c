/*
 * When the bowling ball enters this trigger, it spawns the leaves prefab at the ball's position;
 * other colliders are ignored.
 */
using UnityEngine;

public class BambooLeavesTrigger : MonoBehaviour {

public GameObject leavesPrefab;

private void OnTriggerEnter(Collider other) {

if (other.gameObject == BowlingBall.instance.gameObject){
    Instantiate(leavesPrefab, BowlingBall.instance.transform.position, Quaternion.identity);
}

}

}
