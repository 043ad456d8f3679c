using UnityEngine;

public class BallFollowCamera : MonoBehaviour {
	public static BallFollowCamera instance;

	public bool cameraActive = true;
	public bool freezeCamera = false;
	public Vector3 offset = new Vector3(0, 3, -6);

	void Awake() {
		if(!instance) instance = this;
	}

	void LateUpdate() {
		if(cameraActive && !freezeCamera && BowlingBall.instance)
			transform.position = BowlingBall.instance.transform.position + offset;
	}
}
