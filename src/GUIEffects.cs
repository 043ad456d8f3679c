/// <summary>
/// Fades Unity GUI alpha. FadeIn and FadeOut set the direction and speed, and each BeginEffects
/// call steps guiAlpha by direction times deltaTime times speed, clamped to 0..1, and applies it to
/// GUI.color. EndEffects restores the alpha saved by BeginEffects, so calls must pair. At speed 0.5
/// a full fade takes two seconds.
/// </summary>
public class GUIEffects  {

	public float guiAlpha;
	private float endAlpha;
	private UnityEngine.Color tempColor;
	private float guiFadeDir = 1.0f;
	private float guiFadeSpeed = 0.5f;

	public void FadeIn(float fadeSpeed)
	{
		guiFadeSpeed = fadeSpeed;
		guiFadeDir = 1.0f;
	}

	public void FadeOut(float fadeSpeed)
	{
		guiFadeSpeed = fadeSpeed;
		guiFadeDir = -1.0f;
	}

	public void FadeOutNow()
	{
		guiFadeDir = -1.0f;
		guiAlpha = 0f;
	}

	public void FadeInNow()
	{
		guiFadeDir = 1.0f;
		guiAlpha = 1f;
	}

	public void BeginEffects()
	{
		endAlpha = UnityEngine.GUI.color.a;
		guiAlpha += (guiFadeDir * UnityEngine.Time.deltaTime * guiFadeSpeed);
		guiAlpha = UnityEngine.Mathf.Clamp01(guiAlpha);

		tempColor = UnityEngine.GUI.color;
		tempColor.a = guiAlpha;
		UnityEngine.GUI.color = tempColor;		
	}

	public void EndEffects()
	{
		tempColor = UnityEngine.GUI.color;
		tempColor.a = endAlpha;
		UnityEngine.GUI.color = tempColor;	
	}


}
