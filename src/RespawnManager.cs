/*
 * The first instance becomes the shared one. OnRespawn deducts 20 points, then notifies every
 * registered object.
 */
using UnityEngine;
using System.Collections;

public class RespawnManager : MonoBehaviour {
	public static RespawnManager instance;
	private ArrayList respawnList;

	private int points = -20;
	
	void Awake() {
		if( ! instance) {
			instance = this;
		}
		respawnList = new ArrayList();	
	}
	
	public void AddToRespawnList(RespawnArrayObject rao) {
		respawnList.Add(rao);
	}
	
	public void OnRespawn() {
		ScoreManager.instance.AddToScore(points, 3);
		
		foreach(RespawnArrayObject rao in respawnList) {
			// The test skips entries whose objects were destroyed after they registered.
			if(rao) rao.OnRespawn();
		}
		
	}
}
