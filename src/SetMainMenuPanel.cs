using UnityEngine;

// This script is used on the actual main menu screen!!!
public class SetMainMenuPanel : MonoBehaviour
{
	public UIPanel[] panelList;
	public SpriteBase[] backgroundList;
	public UIButton[] buttonList;
	public Mascot[] mascot;
	
	public UIPanelManager	manager;
	public UIPanelManager	levelManager;
	
	private string			defaultPanelName = "BackgroundPanelGreenMountain";
	
	void Awake ()
	{
		string		theme = defaultPanelName;
		
		// see if there is a saved main menu panel is specified
		if (PlayerPrefs.HasKey("theme"))
		{
			theme =  PlayerPrefs.GetString("theme");
		}

		
		// The four arrays are matched by index, and each needs at least panelList.Length entries.
		for (int i = 0; i < panelList.Length; i++)
		{
			bool	shutOff = false;
			
			// get color of the back
			Color	backColor = backgroundList[i].color;
			Color	buttonColor = buttonList[i].color;
			
			// compare with the prefs string
			if (panelList[i].gameObject.name == theme)
			{
				// unhide it, then hide the right one..
				backColor.a = 1;
				buttonColor.a = 1;
				// Only the panel named by the saved theme becomes the default. If no name matches,
				// no default is set and every panel is hidden.
				manager.defaultPanel = panelList[i];
				
				mascot[i].playOnStart = true;
				mascot[i].firstAwake = true;
			}
			else
			{
				// hide this one!
				buttonColor.a = 0;
				backColor.a = 0;
				shutOff = true;
				
				mascot[i].playOnStart = false;
				mascot[i].firstAwake = false;
			}
			
			
			// attempt to set the color
			backgroundList[i].color = backColor;
			buttonList[i].color = buttonColor;
			
			
			// disable the control
			if (shutOff == true)
			{
				// Deactivated only after the colors have been written.
				panelList[i].gameObject.SetActiveRecursively(false);
			}
		}
	}
}
