/*
 * Right-menu button that opens the user-name pop-up through MenuControls; right-menu enable and
 * disable notifications switch its clickEnabled flag.
 */
using UnityEngine;

public class SettingsNameButton : TouchTextureCTRL
{
	private MenuControls menusControl;
	
	void Awake()
	{	
		NotificationCentre.AddObserver (this, "MenuRightEnableTouch");
		NotificationCentre.AddObserver (this, "MenuRightDisableTouch");
			
		menusControl=GameObject.FindGameObjectWithTag("GameController").GetComponent<MenuControls>();
	}
	
	void TouchPhaseClick()
	{
		menusControl.ShowPopUpBackground( MenuControls.MenuStates.UserName );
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
