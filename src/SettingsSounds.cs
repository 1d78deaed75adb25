/*
 * Right-menu button that opens the sound controls pop-up through MenuControls; right-menu enable
 * and disable notifications switch its clickEnabled flag.
 */
using UnityEngine;

public class SettingsSounds : TouchTextureCTRL
{
	private MenuControls gameControlScript;
	
	void Awake()
	{	
		NotificationCentre.AddObserver (this, "MenuRightEnableTouch");
		NotificationCentre.AddObserver (this, "MenuRightDisableTouch");
			
		gameControlScript=GameObject.FindGameObjectWithTag("GameController").GetComponent<MenuControls>();
	}

	void TouchPhaseClick()
	{
        gameControlScript.ShowPopUpBackground( MenuControls.MenuStates.ControlsSounds );
	}

	void MenuRightEnableTouch()
	{
		clickEnabled=true;
	}
	
	void MenuRightDisableTouch()
	{
		clickEnabled=false;
	}
}
