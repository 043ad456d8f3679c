/*
 * Static input settings and readers. Tilt input comes from the accelerometer on iPhone and
 * Android, and from the Horizontal axis elsewhere; it is scaled, then clamped to [-1, 1].
 * Calibration is kept separately for tilt and touch modes in PlayerPrefs and exposed as a 0..1
 * slider value. SetPlatform must run before GetTiltDirectionInput, because useAcceleration is
 * false until set. GetCalibration loads the saved modifier, so the initial 2.0 is used until it
 * runs.
 */
using UnityEngine;

public class InputControl
{
    #region Constructor
    
    #endregion
    #region Methods

    public static void SetPlatform ()
    {
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.Android)
            useAcceleration = true;
        else
            useAcceleration = false;
    }
    #endregion
    #region Accelerator
    static Vector3 accelerator;
    static bool useAcceleration;
    const string CALIBRATION_STR = "inputcal";
    const string TOUCH_CALIFBRATION_STR = "tchInputcal";

    const string JUMPBUTTON_STR = "jumpOnRight";
	const string TILT_STR = "useTiltControl";

	private static float modifierMin = 0.8f;
	private static float modifierMax = 3f;
	private static float modifier = 2.0f;
	private static float defaultModifier = 1.25f;

	private static float touchModifierMin = .5f;
	private static float touchModifierMax = 1f;
	private static float touchModifier = .75f;
	private static float touchDefaultModifier = .75f;
	private static bool horizontalOrientaton = true;
	
	
    public static Vector3 GetTiltDirectionInput()
    {
        if (useAcceleration)
        {
			// Only accelerometer input is multiplied by the modifier. Keyboard axis input is not
			// scaled.
			accelerator = Input.acceleration * modifier;

			// In landscape the axes are swapped so device y drives sideways movement: x becomes -y
			// and y becomes the old x.
			if (horizontalOrientaton)
			{
                var currentX = accelerator.x;
                accelerator.x = -accelerator.y;
                accelerator.y = currentX;
            }									
        }
        else
        {
            accelerator.x = Input.GetAxisRaw("Horizontal");
            accelerator.y = 0;
            accelerator.z = 0;
        }
		
        // For example, a device y of -0.6 with modifier 2 gives x = 1.2, which is clamped to 1.
        accelerator.x = Mathf.Clamp(accelerator.x, -1, 1);
        accelerator.y = Mathf.Clamp(accelerator.y, -1, 1);
        accelerator.z = Mathf.Clamp(accelerator.z, -1, 1);

        return accelerator;
    }
	
	public static float GetTouchDirectionInputModifier()
    {		
		return touchModifier;
	}

    public static string GetScreenSize() {
        // Screens with at most 153,600 pixels count as small.
        return (Screen.width*Screen.height <= 153600) ? "small" : "large";
    }

    /// <summary>
    /// Maps the stored modifier linearly onto 0..1 within its mode's min-max range. For example,
    /// the default tilt value 1.25 gives (1.25 - 0.8) / 2.2 ≈ 0.205, and the default touch value
    /// 0.75 gives 0.5.
    /// </summary>
    public static float GetCalibration()
    {
	if (IsTilt())
	{	
			if (PlayerPrefs.HasKey(CALIBRATION_STR))
			{
				modifier = PlayerPrefs.GetFloat(CALIBRATION_STR);
			}
			else
			{
				modifier = defaultModifier;
			}
			
			var totalPosition = modifierMax - modifierMin;
			var currentPosition = modifier-modifierMin;
			var zeroToOne = currentPosition / totalPosition;
			
			return 	zeroToOne;
	}
	else
	{
			if (PlayerPrefs.HasKey(TOUCH_CALIFBRATION_STR))
			{
				touchModifier = PlayerPrefs.GetFloat(TOUCH_CALIFBRATION_STR);
			}
			else
			{
				touchModifier = touchDefaultModifier;
			}
			
			var totalPosition = touchModifierMax - touchModifierMin;
			var currentPosition = touchModifier-touchModifierMin;
			var zeroToOne = currentPosition / totalPosition;
			
			return 	zeroToOne;		
	}
    }

    /// <summary>
    /// Inverse of GetCalibration for the current mode. For example, 0.5 on tilt stores 0.8 + 0.5 ×
    /// 2.2 = 1.9. The input is not clamped here.
    /// </summary>
    public static void SetCalibration( float zeroToOne )
    {
	 if (IsTilt())
	{		
		var totalPosition = modifierMax - modifierMin;
		modifier = zeroToOne * totalPosition + modifierMin;

        PlayerPrefs.SetFloat(CALIBRATION_STR, modifier);		
	}
	else
	{
		
		var totalPosition = touchModifierMax - touchModifierMin;
		touchModifier = zeroToOne * totalPosition + touchModifierMin;
		PlayerPrefs.SetFloat(TOUCH_CALIFBRATION_STR, touchModifier);		
	}
	
    }
    #endregion
   
    public static bool IsJumpOnRight()
    {
        if (PlayerPrefs.HasKey(JUMPBUTTON_STR))
        {
            // A stored 0 means true, and a missing key also means true.
            return (PlayerPrefs.GetInt(JUMPBUTTON_STR) == 0) ? true : false;
        }

        return true;
    }

    public static void SetJumpOnRight(bool onRight)
    {
        PlayerPrefs.SetInt(JUMPBUTTON_STR, (onRight) ? 0 : 1);
    }
	
	
    public static bool IsTilt()
    {
        // Tilt is on by default. Only a stored nonzero value turns it off.
        if (PlayerPrefs.HasKey(TILT_STR))
        {
            return (PlayerPrefs.GetInt(TILT_STR) == 0) ? true : false;
        }

        return true;
    }

    public static void SetTilt(bool tiltOn)
    {
        PlayerPrefs.SetInt(TILT_STR, (tiltOn) ? 0 : 1);
    }	
	
	
}
