/*
 * Touch button that opens the cheat-code pop-up through MenuControls; its clicks follow the
 * right-menu enable and disable notifications.
 */
using UnityEngine;

public class GadgetsCheatCodeButton : TouchTextureCTRL
{
	
	private MenuControls	gameControlScript;
	
	void Awake ()
	{
		// Subscribed so the right-hand menu can switch this button's clicks on and off together
		// with the other buttons.
		NotificationCentre.AddObserver(this,"MenuRightEnableTouch");
		NotificationCentre.AddObserver(this,"MenuRightDisableTouch");
		gameControlScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<MenuControls>();
	}
	
	void TouchPhaseClick ()
	{
		gameControlScript.ShowPopUpBackground(MenuControls.MenuStates.CheatCode);
	}
	
	void MenuRightEnableTouch ()
	{
		clickEnabled = true;
	}
	
	void MenuRightDisableTouch ()
	{
		clickEnabled = false;
	}
}
