/*
 * Touch button that opens the Share right-hand menu through the scene's MenuControls when clicked;
 * left-menu enable and disable notifications switch its clickEnabled flag.
 */
using UnityEngine;

public class MenuShareButton : TouchTextureCTRL
{
    private MenuControls menuControl;
	
	void Awake()
	{
		NotificationCentre.AddObserver (this, "MenuLeftEnableTouch");
		NotificationCentre.AddObserver (this, "MenuLeftDisableTouch");

        // Awake needs an object tagged GameController that carries MenuControls.
        menuControl=GameObject.FindGameObjectWithTag("GameController").GetComponent<MenuControls>();
	}
	
	void TouchPhaseClick()
	{
        menuControl.ShowRightMenu(MenuControls.MenusRight.Share);
	}
	
	void MenuLeftEnableTouch()
	{
		clickEnabled=true;
	}
	
	void MenuLeftDisableTouch()
	{
		clickEnabled=false;
	}

}
