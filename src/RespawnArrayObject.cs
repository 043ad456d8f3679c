/*
 * Base class for objects that RespawnManager notifies; the default OnRespawn does nothing.
 */
using UnityEngine;

public class RespawnArrayObject : MonoBehaviour {

	public virtual void OnRespawn() {
		
	}
}
