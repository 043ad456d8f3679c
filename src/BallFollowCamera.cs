using UnityEngine;

public class BallFollowCamera : MonoBehaviour {
	public static BallFollowCamera instance;

	public bool cameraActive = true;
	public bool freezeCamera = false;

	// The camera keeps the offset from the ball at which the level last placed it.
	private Vector3 offset;
	private bool following = false;

	void Awake() {
		if(!instance) instance = this;
	}

	void LateUpdate() {
		if(!cameraActive || freezeCamera || !BowlingBall.instance) {
			following = false;
			return;
		}
		Vector3 ballPos = BowlingBall.instance.transform.position;
		if(!following)
			offset = transform.position - ballPos;
		following = true;
		transform.position = ballPos + offset;
	}
}
