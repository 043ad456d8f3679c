using UnityEngine;

// wrapper for panel current level.  waits half a second before animating position
// this is for the MainMenu level screens!

public class Mascot : MonoBehaviour
{
	/// <summary>
	/// SetMainMenuPanel sets this to mark the mascot on the active theme.
	/// </summary>
	[HideInInspector]
	public bool		firstAwake = false;
	
	public bool		playOnStart = false;
	
	private Vector3	from = new Vector3(0f, -150f, 0f);
	private Vector3	to = new Vector3(0f, -54f, 0f);
	
	// Use this for initialization
	void Awake ()
	{
		// set to start position
		transform.position = from;
		if (playOnStart == true)
		{
			firstAwake = true;
		}
		
		useGUILayout = false;//(this line is to stop GUILayout errors)
	}
	
	void OnGUI()
	{
		if (firstAwake == true)
		{
			firstAwake = false;
			if (playOnStart == true)
			{
				OnEnable();
			}
		}
	}
	
	void	OnEnable()
	{
		// only wait the first time, otherwise they don't sync up!
		float waitTime = 0.5f;
		
		// The first enable is skipped while firstAwake is set. OnGUI then clears it and calls this
		// again, so the slide from y -150 to -54 takes 0.2 s after a 0.5 s delay.
		if (firstAwake == false)
		{
			AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.FromTo, from, to, EZAnimation.GetInterpolator(EZAnimation.EASING_TYPE.Linear), 0.2f, waitTime, null, null);
		}
	}
	
	void	OnDisable()
	{
		// Reset so every enable slides in from the start again.
		transform.position = from;
	}
}
