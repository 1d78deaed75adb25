/*
 * Touch button that opens the credits pop-up through MenuControls; its clicks follow the left-menu
 * enable and disable notifications.
 */
using UnityEngine;

public class MenuCreditsButton : TouchTextureCTRL
{
	
	private MenuControls gameControlScript;
	
	void Awake ()
	{
		// Subscribed so the left-hand menu can switch this button's clicks on and off together
		// with the other buttons.
		NotificationCentre.AddObserver(this,"MenuLeftEnableTouch");
		NotificationCentre.AddObserver(this,"MenuLeftDisableTouch");
		gameControlScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<MenuControls>();
	}
	
	void TouchPhaseClick ()
	{
		gameControlScript.ShowPopUpBackground(MenuControls.MenuStates.Credits);
	}
	
	void MenuLeftEnableTouch ()
	{
		clickEnabled = true;
	}
	
	void MenuLeftDisableTouch ()
	{
		clickEnabled = false;
	}
}
