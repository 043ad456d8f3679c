/*
 * Inspector-assigned menu textures, GUI styles and button and ad sizes. The class has no logic of
 * its own.
 */
using UnityEngine;

public class MenuImages : MonoBehaviour
{
	public Texture2D[] locationNames;
	public Texture2D logo;

	public GUIStyle leftArrowStyle;
	public GUIStyle rightArrowStyle;
	public GUIStyle buttonStyle;
	public GUIStyle backButtonStyle;
	public GUIStyle settingsButtonStyle;
	
	public int BUTTON_WIDTH = 100;
	public int BUTTON_HEIGHT =50;
	
	public int AD_HEIGHT = 32;
	
	public Texture2D[] jungleLevelThumbs;
	public Texture2D selectedThumb;
}
