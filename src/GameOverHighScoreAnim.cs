/*
 * Spawns specialObject as a child and plays this object's animation together with the special
 * object's animation, either one after the other or at the same time. After a quarter second
 * pause, it plays its own animation backwards.
 */
using UnityEngine;
using System.Collections;

public class GameOverHighScoreAnim : MonoBehaviour
{
	public GameObject specialObject;
	private GameOverSpecialObject special;
	public bool playDummyAndSpecialAtStart;

    public void StartHighScoreAnim()
    {
        var specObj = (GameObject) Instantiate(specialObject, transform.position, transform.rotation);
        specObj.transform.parent = gameObject.transform;

		special = (GameOverSpecialObject) specObj.GetComponent ("GameOverSpecialObject");
		StartCoroutine (DoStartHighScoreAnim());
	}
    
	public IEnumerator DoStartHighScoreAnim()
	{


		animation.Play ();
		// In the default order the special animation starts only after this object's animation
		// ends. With playDummyAndSpecialAtStart, both start together, and only this object's
		// animation is awaited.
		if (!playDummyAndSpecialAtStart)
		{
			while (animation.isPlaying)
			{
				yield return 0;
			}

			special.PlayAnim ();

			while (special.IsAnimPlaying())
			{
				yield return 0;
			}
		}
		else
		{
			special.PlayAnim ();
			while (animation.isPlaying)
			{
				yield return 0;
			}
		}


		yield return new WaitForSeconds (.25f);

		// Speed -1 with the time set to the clip length makes Play run each clip from its end back
		// to its start.
		foreach (AnimationState state in animation)
		{
			state.speed = -1f;
			state.time = state.length;
		}
		animation.Play ();

	}
}
