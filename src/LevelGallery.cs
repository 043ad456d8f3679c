/*
 * Component the main menu adds to the object holding the level entries.
 */
using UnityEngine;

public class LevelGallery : MonoBehaviour  {


	public void CheckGalleryUnlock(){
	
	}
	
}
