/*
 * Plays its audio on Start, with music gated by the music setting and effects played through
 * SoundManager. With destroyOnEnd set, the object is removed when nothing is playing.
 */
using UnityEngine;

public class SoundFXPrefab : MonoBehaviour {
	
	public bool isMusic;
	
	public bool destroyOnEnd = true;
	
	void Start() {
		DontDestroyOnLoad(this);
		if(isMusic) {
			if(SoundManager.GetMusic())
				this.audio.Play();
		} else {
			SoundManager.PlaySoundFX(this.gameObject);
		}
	}
	
	void Update() {
		if(destroyOnEnd) {
			// A clip that was never started, such as music with music turned off, is destroyed on
			// the first Update.
			if(!this.audio || !this.audio.isPlaying) {
				Destroy(this.gameObject);
				
			}
		}
	}
}
