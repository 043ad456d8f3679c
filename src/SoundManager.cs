/*
 * Caches the effects and music settings from PlayerPrefs in three states: UNKNOWN, ON and OFF. The
 * first instance's Awake resets both settings to UNKNOWN, so the next read reloads them. The
 * setters store 1 or 0 and update the cache directly.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {	
	private static string PREF_SOUND_EFFECTS = "psndfx";
	private static string PREF_MUSIC = "pmusic";
	
	public static SoundManager instance;
	
	const int UNKNOWN=0;
	const int SOUND_ON = 1;
	const int SOUND_OFF= 2;
	
	private static int soundfxValue;
	private static int musicValue;
	
	// Use this for initialization
	void Awake () {
		if( ! instance) {
			instance = this;
			soundfxValue = UNKNOWN;
			musicValue = UNKNOWN;
		}
	}
	
	public static void PlaySoundFX(GameObject obj) {
		if(obj.audio && SoundManager.SoundFX()) {
			obj.audio.Play();
		}
	}
	public static void StopSoundFX(GameObject obj) {
		// Stopping is also gated on the effects setting, so with effects off this call leaves the
		// source untouched.
		if(obj.audio && SoundManager.SoundFX()) {
			obj.audio.Stop();	
		}
	}
	
	public static bool SoundFX() {
		bool soundfx = true;
		if( soundfxValue == UNKNOWN ) {
			// With no stored key, this returns true but leaves the cache UNKNOWN, so later calls
			// check PlayerPrefs again.
			if( PlayerPrefs.HasKey(PREF_SOUND_EFFECTS) ) {
				// A stored 1 reads as on, and the 0 written by SetSoundFX(false) reads as off.
				soundfx = (PlayerPrefs.GetInt(PREF_SOUND_EFFECTS) == SOUND_ON)? true:false;
				if( soundfx ) {
					soundfxValue = SOUND_ON;
				}
				else {
					soundfxValue = SOUND_OFF;
				}
			}
		} else if( soundfxValue == SOUND_ON ) {
			soundfx = true;
		} else {
			soundfx = false;	
		}
		
		return soundfx;
	}
	
	public static void SetSoundFX(bool on) {
		PlayerPrefs.SetInt(PREF_SOUND_EFFECTS, (on)? 1:0);
		if( on ) {
			soundfxValue = SOUND_ON;
		} else {
			soundfxValue = SOUND_OFF;	
		}
	}
	
	public static bool GetMusic() {
		bool music = true;
		if( musicValue == UNKNOWN ) {
			if( PlayerPrefs.HasKey(PREF_MUSIC) ) {
				music = (PlayerPrefs.GetInt(PREF_MUSIC) == SOUND_ON)? true:false;
			}
			// Unlike SoundFX, a missing key is cached as ON here. On a fresh install GetMusic()
			// returns true and musicValue becomes 1.
			if( music ) {
				musicValue = SOUND_ON;
			}
			else {
				musicValue = SOUND_OFF;
			}
		} else if( musicValue == SOUND_ON ) {
			music = true;
		} else {
			music = false;	
		}
		
		return music;
	}
	
	public static void SetMusic(bool on) {
		PlayerPrefs.SetInt(PREF_MUSIC, (on)? 1:0);
		if( on ) {
			musicValue = SOUND_ON;
		} else {
			musicValue = SOUND_OFF;	
		}
	}
}
