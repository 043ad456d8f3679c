// Stand-in for the EZ GUI kit: tweens of a sprite's colour and an object's position, run in game time.
using System;
using System.Collections;
using UnityEngine;

public class EZAnimation
{
	public enum ANIM_MODE { To, By, FromTo }
	public enum EASING_TYPE { Linear }
	public delegate float Interpolator(float time, float start, float delta, float duration);
	public delegate void CompletionDelegate(EZAnimation anim);

	public static Interpolator GetInterpolator(EASING_TYPE type) { return (t, s, d, dur) => s + d * t / dur; }

	// Waits delay seconds, then sets the share 0..1 of the way each frame for duration seconds.
	internal static IEnumerator Run(float delay, float duration, Interpolator interp, Action<float> set)
	{
		yield return new WaitForSeconds(delay);
		for (float t = 0; t < duration; t += Time.deltaTime)
		{
			set(interp(t, 0, 1, duration));
			yield return 0;
		}
		set(1);
	}
}

public class FadeSprite : EZAnimation
{
	public static void Do(SpriteBase sprite, ANIM_MODE mode, Color begin, Color dest, Interpolator interp, float duration, float delay, CompletionDelegate startDel, CompletionDelegate endDel)
	{
		sprite.StartCoroutine(Run(delay, duration, interp, t => sprite.SetColor(Color.Lerp(begin, dest, t))));
	}
}

public class AnimatePosition : EZAnimation
{
	public static void Do(GameObject go, ANIM_MODE mode, Vector3 begin, Vector3 dest, Interpolator interp, float duration, float delay, CompletionDelegate startDel, CompletionDelegate endDel)
	{
		go.GetComponent<MonoBehaviour>().StartCoroutine(Run(delay, duration, interp, t => go.transform.localPosition = Vector3.Lerp(begin, dest, t)));
	}
}
