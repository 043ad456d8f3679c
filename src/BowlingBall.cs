/*
 * Drives the player's ball. Awake makes it kinematic and parents a copy of the saved ball prefab
 * under it. Each Update pins the ball to a lock transform, moves it along a rail spline, or, once
 * BallActive(true) makes it dynamic, turns tilt or touch input into sideways and forward velocity.
 * Leaving a rail restores the kinematic flag from ballActive and bumps the ball along the rail's
 * exit direction at railExitSpeed.
 */
using UnityEngine;

public class BowlingBall : MonoBehaviour {
	public static BowlingBall instance;

	public float ballRadius = 0.5f;
	public ParticleEmitter strikeEffect1;
	public ParticleEmitter strikeEffect2;

	public float steerSpeed = 8f;
	public float rollSpeed = 12f;
	public float steerAcceleration = 40f;
	public float rollAcceleration = 12f;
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
		// An empty saved name falls back to the red ball.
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
		// With the defaults a jump is allowed only while the sampled height difference is between
		// 0 and 0.6.
		if(d >= 0 && d <= ballRadius + groundTolerance) {
			rigidbody.AddForce(Vector3.up * jumpSpeed, ForceMode.VelocityChange);
			EffectBank.instance.PlayJumpSound(transform.position);
		}
	}

	void Update() {
		// A lock outranks both the rail and the player's input.
		if(lockTransform) {
			transform.position = lockTransform.position;
			return;
		}
		if(rail) {
			railTime += Time.deltaTime;
			transform.position = rail.GetPosition(railTime) + Vector3.up * ballRadius;
			if(rail.RailEnded(railTime)) {
				// The spline is kept because RailExitFromBump clears rail before its bump
				// direction is read.
				RailSpline spline = rail;
				RailExitFromBump();
				BumpOffRail(spline.bumpOffDirection.forward, true);
			}
			return;
		}
		if(!ballActive) return;

		Vector3 dir = InputControl.GetTiltDirectionInput();
		// With touch chosen a phone steers by the touch alone: no finger, no steering.
		bool phone = Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;
		if(!InputControl.IsTilt() && (phone || Input.touchCount > 0)) {
			// The touch's x maps the left edge to -1 and the right edge to +1 before the modifier:
			// a touch at three quarters of the width gives 0.5 times the modifier, clamped.
			dir.x = Input.touchCount == 0 ? 0 : Mathf.Clamp((Input.GetTouch(0).position.x / Screen.width * 2 - 1) * InputControl.GetTouchDirectionInputModifier(), -1, 1);
		}

		// Steering and rolling add to the velocity over time, so the pushes the ball is given carry it.
		// Steering speeds the ball up to steer speed in its direction; it rolls up to roll speed, and while
		// slowed it goes to the slowed speed.
		Vector3 v = rigidbody.velocity;
		float steer = dir.x * steerSpeed, step = Mathf.Abs(dir.x) * steerAcceleration * Time.deltaTime;
		// Speed is added only while below the target in the steering direction, so a faster push
		// is kept; with dir.x 0 the step is 0 and sideways speed is left alone.
		if(dir.x > 0 ? v.x < steer : v.x > steer)
			v.x += Mathf.Clamp(steer - v.x, -step, step);
		float target = rollSpeed * speedFactor;
		step = rollAcceleration * Time.deltaTime;
		// At rollAcceleration 12 and deltaTime 0.02, v.z changes by at most 0.24 per step; only
		// while slowed (target 6) is speed above the target pulled down.
		if(speedFactor < 1 || v.z < target)
			v.z += Mathf.Clamp(target - v.z, -step, step);
		rigidbody.velocity = v;
	}
}
