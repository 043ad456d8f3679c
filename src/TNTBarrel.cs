/*
 * Blows up a barrel when the ball hits it or when Explode is called from elsewhere.
 */
using UnityEngine;

public class TNTBarrel : MonoBehaviour {
	public GameObject explosionPrefab;
	public GameObject explosionSoundPrefab;
	
	public GameObject tntTop;
	public GameObject respawnObect;
	
	void OnCollisionEnter( Collision other ) {
		if( other.gameObject == BowlingBall.instance.gameObject )
			Explode();
	}
	
	public void Explode() {
		// The replacement object is parented under RespawnManager, so the OnRespawn broadcast from
		// the death and water triggers reaches it. It is given the current section and the top's
		// rotation.
		GameObject go = Instantiate( respawnObect, transform.position, transform.rotation ) as GameObject;
		go.transform.parent = RespawnManager.instance.transform;
		
		RespawnObject ro = go.GetComponent( "RespawnObject" ) as RespawnObject;
		ro.sectionNumber = SectionManager.currentSection;
		ro.quatParam = tntTop.transform.rotation;
		
		if( explosionPrefab ) {
			Instantiate( explosionPrefab, transform.position, transform.rotation );
		}
		
		if( explosionSoundPrefab ) {
			Instantiate( explosionSoundPrefab, transform.position, transform.rotation );
		}
		
		// The top may already be gone if it triggered this explosion itself.
		if( tntTop ) {
			Destroy( tntTop );
		}
		
		Destroy( gameObject );
	}
}
