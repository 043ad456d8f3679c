/*
 * Holds the level's sound prefabs and spawns one at a given position; the first EffectBank woken
 * becomes the shared instance.
 */
using UnityEngine;

public class EffectBank : MonoBehaviour {
	public static EffectBank instance;

	public GameObject waterSplashPrefab;
	public GameObject strikeSoundPrefab;
	public GameObject jumpSoundPrefab;

	void Awake() {
		if(!instance) instance = this;
	}

	// The prefab's SoundFXPrefab plays the sound.
	public void PlayStrikeSound(Vector3 pos) {
		Instantiate(strikeSoundPrefab, pos, Quaternion.identity);
	}

	public void PlayJumpSound(Vector3 pos) {
		Instantiate(jumpSoundPrefab, pos, Quaternion.identity);
	}
}
