/*
 * Shows one countdown sprite at a time. It starts with the last one, and UpdateCounter switches
 * the index. Index 0 fades out after it is shown.
 */
using UnityEngine;

public class Countdown : MonoBehaviour {

	public static Countdown instance;

	public PackedSprite[] countdown;
	
	int currentNumber = 0;
	
	public bool guiCalled = false;

	
	void Awake(){
		// The first instance to wake keeps the static reference.
		if(!instance)
			instance = this;
			
		guiCalled = false;
	}
	
	void Start () {
		
		 useGUILayout = false;
		
		 // With four sprites, index 3 is shown first.
		 currentNumber = countdown.Length-1;
		 SetNumber();
		 
	}
	
	void SetNumber(){
	
		for(int i = 0; i < countdown.Length; i++){
			if(i != currentNumber){
				countdown[i].Hide(true);
			}else{
				countdown[i].Hide(false);
			}
		}
	
	}
	
	public void UpdateCounter(int newCount){
		currentNumber = newCount;
		SetNumber();
		
		if(currentNumber == 0){
			// Fades the last number from opaque to fully transparent.
			FadeSprite.Do(countdown[currentNumber], EZAnimation.ANIM_MODE.FromTo, new Color(1,1,1,1), new Color(1,1,1,0), EZAnimation.GetInterpolator(EZAnimation.EASING_TYPE.Linear), 0.25f, 0.5f, null, null);
		}
	}
	
	void OnGUI(){
		// Set to true after the first OnGUI call.
		guiCalled = true;
	
	}
}
