/*
 * Right-menu button whose click opens the empty popup through the tagged GameController's
 * MenuControls. Like the stats button, it toggles clickEnabled on right-menu enable and disable
 * notifications.
 */
using UnityEngine;

public class UnderConstructionButton : TouchTextureCTRL 
{
	private MenuControls gameControlScript;

	void Awake ()
	{
		NotificationCentre.AddObserver(this, NCNames.MenuRightEnableTouch);
		NotificationCentre.AddObserver(this, NCNames.MenuRightDisableTouch);
		
		gameControlScript = GameObject.FindGameObjectWithTag( "GameController" ).GetComponent<MenuControls>();
	}
	
	void TouchPhaseClick ()
	{
		gameControlScript.ShowPopUpBackground( MenuControls.MenuStates.EmptyPopUp );
	}
	
	// NOTIFICATIONS
	void MenuRightEnableTouch ()
	{
		clickEnabled = true;
	}
	   
	void MenuRightDisableTouch ()
	{
		clickEnabled = false;
	}
}
