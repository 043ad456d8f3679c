/*
 * On respawn, creates respawnPrefab at this object's pose if its section has not been passed yet,
 * then destroys this object either way.
 */
using UnityEngine;

public class RespawnObject : MonoBehaviour {
	
	public GameObject respawnPrefab;
	
	public int sectionNumber;
	
	public GameObject param1;
	
	public Vector3 vector3Param;
	public Quaternion quatParam;
	
	public void OnRespawn() {
		// Example: sectionNumber 3 respawns while currentSection is 3, but not once it is 4.
		if( sectionNumber >= SectionManager.currentSection ) {
			GameObject newObject = GameObject.Instantiate(respawnPrefab, this.transform.position, this.transform.rotation) as GameObject;
			PickupCopter pc = newObject.GetComponent("PickupCopter") as PickupCopter;
			// A copter gets param1 as its ceiling, and a barrel's top takes quatParam as its
			// rotation.
			if( pc ) {
				pc.copterCeiling = param1;
			}
			TNTBarrel tb = newObject.GetComponent("TNTBarrel") as TNTBarrel;
			if( tb ) {
				tb.tntTop.transform.rotation = quatParam;
			}
		}
		
		Destroy(this.gameObject);
	}
}
