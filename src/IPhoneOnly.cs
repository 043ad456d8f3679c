/*
 * Destroys its own game object as soon as it awakes.
 */
using UnityEngine;

public class IPhoneOnly : MonoBehaviour
{
	
	void Awake ()
	{
		Destroy (gameObject);
		
	}
}
