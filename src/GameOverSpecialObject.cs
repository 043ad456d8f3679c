/*
 * Base for the special highscore effects. By default it plays nothing and reports that no
 * animation is running.
 */
using UnityEngine;

public class GameOverSpecialObject : MonoBehaviour
{
    public virtual void PlayAnim()
    {
    }

	public virtual bool IsAnimPlaying ()
	{
		return false;
	}
}
