/*
 * Scores one frame. The ball entering this trigger makes the frame active. Leaving it starts a
 * poll of the ten registered pins that ends early on a strike or times out. The poll then sends
 * the down count to ScoreManager, freezes the pins and swaps the trigger for a SectionCollision
 * object.
 */
using UnityEngine;
using System.Collections;

public class PinSet : MonoBehaviour {


	private static int PIN_COUNT = 10;
	private static float WAIT_TIME = 3f;
	
	/// <summary>
	/// AddPin fills this array, and all ten slots must be set before the ball exits, because
	/// CheckPins reads every one of them.
	/// </summary>
	private Pin[] pins = new Pin[PIN_COUNT];
	
	public int frameNumber;

	private BowlingBall ball;
	private ParticleEmitter effect1;
	private ParticleEmitter effect2;
	
	public static int strikeCount;
	
	private bool scoring;

	void Start() {
		// Every PinSet's Start zeroes this shared static count.
		strikeCount =0;
		ball = BowlingBall.instance;
		effect1 = BowlingBall.instance.strikeEffect1;
		effect2 = BowlingBall.instance.strikeEffect2;
	}
	public void AddPin(Pin p, int index) {
		pins[index] = p;
	}
	
	void OnTriggerEnter(Collider collision) {
		if (collision.gameObject == BowlingBall.instance.gameObject) {
			ScoreManager.instance.SetActiveFrame(frameNumber);
		}
	}
	void OnTriggerExit(Collider collision) {
		if (collision.gameObject == BowlingBall.instance.gameObject && !scoring) {
			// This flag is set here and never cleared, so each PinSet starts CheckPins at most
			// once.
			scoring = true;
			StartCoroutine(CheckPins());
			SectionManager.currentSection = frameNumber+1;
		}
	}
	
	//sees if the pins have been knocked down
	IEnumerator CheckPins() {
		int pinDownCount = 0;
		float waitTime = 0;
		while( waitTime <= WAIT_TIME) {
			pinDownCount =0;
			for(int i = 0; i < pins.Length; i++) {
				if( !pins[i].IsStanding())
					pinDownCount++;
			}
			if(pinDownCount == PIN_COUNT) {
				EffectBank.instance.PlayStrikeSound(ball.transform.position);
				effect1.worldVelocity = ball.rigidbody.velocity;
				effect2.worldVelocity = ball.rigidbody.velocity;
				effect1.Emit();
				effect2.Emit();
				strikeCount++;
				InGameHUD.instance.PlayStrike();
				break;
			}
			// Yielding a plain value waits one frame, so waitTime adds up frame times until it
			// passes three seconds.
			yield return 2;
			waitTime += Time.deltaTime;
		}
		// This scores the last count taken: a strike passes 10, and a timeout with seven pins down
		// passes 7.
		ScoreManager.instance.AddFrameScore(frameNumber, pinDownCount);
		
		for(int i = 0; i < pins.Length; i++) {
			pins[i].rigidbody.Sleep();	
		}
		// Removing the trigger keeps the ball's next pass from touching this frame.
		Destroy( this.collider );
		Instantiate(Resources.Load("SectionCollision"), this.transform.position, this.transform.rotation);
	}
}
