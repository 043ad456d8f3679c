/*
 * Registers itself by number with SectionManager and RespawnManager in Start. On respawn it
 * switches itself off with its children if it lies behind the current section.
 */
using UnityEngine;

public class Section : RespawnArrayObject {
	public int sectionNumber;
	public Transform restartLocation;
	public Transform restartCameraLocation;
	
	public void Start() {
		SectionManager.AddSection(this, sectionNumber);
		RespawnManager.instance.AddToRespawnList(this);
	}
	
	public override void OnRespawn () {
		int currentSection = SectionManager.CurrentSection().sectionNumber;
		// With current section 5, sections 0 to 4 turn off.
		if(sectionNumber < currentSection ) {
			this.gameObject.SetActiveRecursively(false);
		}
	}
}
