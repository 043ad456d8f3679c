using UnityEngine;

// plays the press sound when pressed, because making the actual UIbutton play a sound is a gigantic PITA
public class PressSound : MonoBehaviour {
	
	public GameObject	soundObject;
	
	// Use this for initialization
	void Start () {
		IUIObject tControl = (IUIObject)GetComponent( typeof (IUIObject) );
		tControl.SetInputDelegate(CheckButtonPress);
	}
	
	void			CheckButtonPress(ref POINTER_INFO ptr)
	{
		// Only taps play the sound; other pointer events are ignored.
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			SoundManager.PlaySoundFX(soundObject);
		}
	}
}
