/*
 * Turns to face a set way at start. As a game-over object, it plays the win sound and animation
 * and reports while they play.
 */
using UnityEngine;

public class CaveTrollEndLevel : GameOverSpecialObject {

	private bool played;
	
	void Start () {
		played = false;
		transform.Rotate(Vector3.up * -90);
	}
	
	public override void PlayAnim(){
		if(!played){
			SoundManager.PlaySoundFX(this.gameObject);
			animation.Play("win");
		}
	}
	
	public override bool IsAnimPlaying(){
		return animation.isPlaying;
	}
}
