using UnityEngine;

public class BowlingBall : MonoBehaviour {
	public static BowlingBall instance;

	public float ballRadius = 0.5f;
	public ParticleEmitter strikeEffect1;
	public ParticleEmitter strikeEffect2;

	public float steerSpeed = 8f;
	public float rollSpeed = 12f;
	public float jumpSpeed = 8f;
	public float railExitSpeed = 10f;
	public float groundTolerance = 0.1f;

	private BallMesh ballMesh;
	private bool ballActive = false;
	private Transform lockTransform;
	private RailSpline rail;
	private float railTime;
	private float speedFactor = 1f;

	void Awake() {
		if(!instance) instance = this;
		rigidbody.isKinematic = true;

		// Shows the ball chosen in the gallery.
		string ballName = PlayerPrefs.GetString(Prefs.PREF_BALL_PREFAB_NAME);
		if(ballName == string.Empty) ballName = "Ball_red";
		GameObject ball = (GameObject)Instantiate(Resources.Load(ballName), transform.position, transform.rotation);
		ball.transform.parent = transform;
		ballMesh = (BallMesh)ball.GetComponent("BallMesh");
	}

	public void BallActive(bool active) {
		ballActive = active;
		rigidbody.isKinematic = !active;
	}

	public void BallHide(bool hide, bool hideHighlight) {
		ballMesh.BallHide(hide, hideHighlight);
	}

	public void SetBallLock(Transform lockTransform) {
		this.lockTransform = lockTransform;
	}

	public void PutOnRail(RailSpline spline, float railTime) {
		rail = spline;
		this.railTime = railTime;
		rigidbody.isKinematic = true;
	}

	public void RailExitFromBump() {
		rail = null;
		rigidbody.isKinematic = !ballActive;
	}

	public void BumpOffRail(Vector3 direction, bool fromRail) {
		rigidbody.velocity = fromRail ? direction.normalized * railExitSpeed : direction;
	}

	public void SpeedSlowdown() {
		speedFactor = 0.5f;
	}

	public void SpeedNormal() {
		speedFactor = 1f;
	}

	public void Jump() {
		if(!ballActive) return;
		float d = LevelTerrain.SampleHeightDiff(transform.position);
		if(d >= 0 && d <= ballRadius + groundTolerance) {
			rigidbody.AddForce(Vector3.up * jumpSpeed, ForceMode.VelocityChange);
			EffectBank.instance.PlayJumpSound(transform.position);
		}
	}

	void Update() {
		if(lockTransform) {
			transform.position = lockTransform.position;
			return;
		}
		if(rail) {
			railTime += Time.deltaTime;
			transform.position = rail.GetPosition(railTime) + Vector3.up * ballRadius;
			if(rail.RailEnded(railTime)) {
				RailSpline spline = rail;
				RailExitFromBump();
				BumpOffRail(spline.bumpOffDirection.forward, true);
			}
			return;
		}
		if(!ballActive) return;

		Vector3 dir = InputControl.GetTiltDirectionInput();
		if(!InputControl.IsTilt() && Input.touchCount > 0) {
			dir.x = Mathf.Clamp((Input.GetTouch(0).position.x / Screen.width * 2 - 1) * InputControl.GetTouchDirectionInputModifier(), -1, 1);
		}

		// Rolls forward at least at roll speed; while slowed it is held at the slowed speed.
		Vector3 v = rigidbody.velocity;
		v.x = dir.x * steerSpeed;
		float target = rollSpeed * speedFactor;
		v.z = speedFactor < 1 ? target : Mathf.Max(v.z, target);
		rigidbody.velocity = v;
	}
}
