/*
 * Gives ball entries a CheckGalleryUnlock method that they call after a ball is bought.
 */
using UnityEngine;

public class BallGallery : MonoBehaviour  {


	public void CheckGalleryUnlock(){
	
	}
	
}
