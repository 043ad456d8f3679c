using UnityEngine;

/// <summary>
/// Calls updateObject when enabled and again when the app resumes.
/// </summary>
public class GameCenterOnly : MonoBehaviour {

	void OnEnable () {
		updateObject();	
	}
	
	void OnApplicationPause (bool pause) {
		if(!pause){
			updateObject();	
		}
	}
	
	void updateObject () {
	}
}
