/*
 * At start, swaps this placeholder for an instance of prefab with the same position, rotation and
 * parent.
 */
using UnityEngine;

public class LoadPrefab : MonoBehaviour
{
	public GameObject prefab;
	// Use this for initialization
	void Start ()
	{
		GameObject obj = (GameObject)Instantiate (prefab,transform.position, transform.rotation);
		obj.transform.parent = transform.parent;
		Destroy (gameObject);
	}
}
