/*
 * Plays an exit sequence before quitting. A click starts a coroutine that clears the right menu,
 * disables touches on both menus and slides every left-menu item out. After one second it posts
 * the soundtrack and screen fade-outs, and after another second it quits the application.
 */
using UnityEngine;
using System.Collections;

public class MenuExitButton : TouchTextureCTRL
{
	
	private MenuControls menuControls;
	
	void Awake ()
	{
		NotificationCentre.AddObserver(this,"MenuLeftEnableTouch");
		NotificationCentre.AddObserver(this,"MenuLeftDisableTouch");
		menuControls = GameObject.FindGameObjectWithTag("GameController").GetComponent<MenuControls>();
	}
	
	void TouchPhaseClick ()
	{
		StartCoroutine(StartSlidingOutMenus());
	}
	
	IEnumerator StartSlidingOutMenus ()
	{
		NotificationCentre.PostNotification(this,"SoundClickButton");
		menuControls.ShowRightMenu(MenuControls.MenusRight.Empty);
		// Touches are disabled before the slide so no menu button can start another action during
		// the two-second sequence.
		NotificationCentre.PostNotification(this,"MenuLeftDisableTouch");
		NotificationCentre.PostNotification(this,"MenuRightDisableTouch");
		
		GameObject[] 				menuLeft = GameObject.FindGameObjectsWithTag("mainMenuLeft");
		
		for(int i = 0;i < menuLeft.Length;i++)
		{
			GameObject				tempMenuLeft = menuLeft[i];
			SlidingInTexture 		slidingInTexture;
			
			slidingInTexture = tempMenuLeft.GetComponent<SlidingInTexture>();

			// Staggered delays in 0.1 s steps, from 0.2 s for exit up to 0.8 s for play. An item
			// with any other name keeps its existing delay.
			switch(tempMenuLeft.name){
				case "play-gui":
					
					slidingInTexture.delay = 0.8f;
					
				break;
				case "gadgets-gui":
					
					slidingInTexture.delay = 0.7f;
					
				break;
				case "settings-gui":
					
					slidingInTexture.delay = 0.6f;
					
				break;
				case "stats-gui":
					
					slidingInTexture.delay = 0.5f;
					
				break;
				case "share-gui":
					
					slidingInTexture.delay = 0.4f;
					
				break;
				case "credits-gui":
					
					slidingInTexture.delay = 0.3f;
					
				break;
				case "exit-gui":
					
					slidingInTexture.delay = 0.2f;
					
				break;
			}
			
			slidingInTexture.scrollPosition  = -100f;
			slidingInTexture.speed = 0.7f;
			slidingInTexture.smoothSlide = true;
			slidingInTexture.slidingOption = SlidingInTexture.SlidingOption.Out;
		}
		// The first second lets the slide play before the fade; quitting comes two seconds after
		// the click.
		yield return new WaitForSeconds(1f);
		NotificationCentre.PostNotification(this,"SoundtrackOut");
		NotificationCentre.PostNotification(this,"ScreenFadeOut");
		yield return new WaitForSeconds(1f);
		Application.Quit();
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
