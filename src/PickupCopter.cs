/*
 * When the ball enters it, spawns a hover plane at the ball under AttachmentRoot and sets how high
 * the plane lifts the ball. It then leaves a RespawnObject tied to the current section and the
 * ceiling, and destroys itself.
 */
using UnityEngine;

public class PickupCopter : MonoBehaviour {
	public GameObject copterCeiling;
	public GameObject hoverPlanePrefab;
	public GameObject respawnObject;

	void OnTriggerEnter(Collider other) {
		if(other.gameObject == BowlingBall.instance.gameObject) {
			Vector3 ballPos = BowlingBall.instance.transform.position;
			GameObject plane = Instantiate(hoverPlanePrefab, ballPos, Quaternion.identity) as GameObject;
			plane.transform.parent = AttachmentRoot.instance.transform;
			// Lifts the ball to just under the ceiling.
			BallHoverPlane hp = plane.GetComponent("BallHoverPlane") as BallHoverPlane;
			// With the ceiling at y 10, terrain 2 and radius 0.5, the offset is 7, one ball
			// diameter below the ceiling.
			hp.offset.y = copterCeiling.transform.position.y - LevelTerrain.SampleHeight(ballPos) - BowlingBall.instance.ballRadius * 2;

			// Leaves a respawn object that rebuilds this copter.
			GameObject go = Instantiate(respawnObject, transform.position, transform.rotation) as GameObject;
			go.transform.parent = RespawnManager.instance.transform;
			RespawnObject ro = go.GetComponent("RespawnObject") as RespawnObject;
			ro.sectionNumber = SectionManager.currentSection;
			ro.param1 = copterCeiling;

			Destroy(gameObject);
		}
	}
}
