/*
 * Keeps the first instance alive across scene loads and destroys later copies, and clears the
 * "gotoPanel" preference on quit.
 */
using UnityEngine;
using System.Collections;

public class StartOnce : MonoBehaviour
{
	static StartOnce instance = null;
	
	public GameObject prime31iad;
	public GameObject prime31modclix;
	
	void Awake()
	{
		// Only the first Awake sets the static instance; any later object carrying this component
		// is removed at once.
		if( !instance ) {
			instance = this;
			DontDestroyOnLoad( this );
		} else {
			DestroyImmediate( gameObject );
		}
	}
	
	void Start() {
		StartCoroutine( StartServices() );
	}
	
	IEnumerator StartServices() {
		yield return 0;
	}
	
	void OnApplicationPause( bool pause ) {
	}
	
	void OnApplicationQuit() {
		PlayerPrefs.SetString( "gotoPanel", string.Empty );
	}


}
