/*
 * Right-menu button that picks the forest scene and opens the level-loading pop-up; right-menu
 * notifications switch its clickEnabled flag.
 */
using UnityEngine;

public class PlayForestButton : TouchTextureCTRL
{
	private MenuControls gameControlScript;
	
	void Awake()
	{	
		NotificationCentre.AddObserver (this, "MenuRightEnableTouch");
		NotificationCentre.AddObserver (this, "MenuRightDisableTouch");
			
		//To set the menus on and off
		gameControlScript=GameObject.FindGameObjectWithTag("GameController").GetComponent<MenuControls>();
	}
	
	void TouchPhaseClick()
	{	
		//load the level

		gameControlScript.sceneNameLevel="forest";

		// sceneNameLevel is set before the pop-up opens because PlayLoadGameLevel switches on it
		// and later loads that scene by name.
		gameControlScript.ShowPopUpBackground(MenuControls.MenuStates.LoadGameLevel);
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
