/*
 * Menu scene controller for two kinds of UI: right-hand scrolling menus and modal pop-up panels.
 * ShowRightMenu keeps at most one TouchScrollControl showing; it hides the current menu first, and
 * choosing the same entry again closes it. ShowPopUpBackground records a MenuStates value, shows
 * the backdrop, the back button and the matching panel, and posts notifications that disable
 * side-menu touch and camera tilt. BackButtonPressed, also reached from the Escape key, closes the
 * panel for the recorded state, saving preferences where needed, and restores everything through
 * HidePopUpBackground.
 */
using UnityEngine;

public class MenuControls : MonoBehaviour 
{	
	public enum MenuStates
	{
		Home,
		Credits,
		ControlsSounds,
		ControlsJoypad,
		EmptyPopUp,
		LoadGameLevel,
		Gadgets,
		Stats,
		UserName,
		CheatCode
	}
	

	
	public enum MenusRight
	{
		Play,
		Gadgets,
		Settings,
		Share,
		Stats,
		Empty
	}

	public GameObject popUpBackground;
	public GameObject underConstruction;
	public GameObject controlsSounds;
	public GameObject controlsJoypad;
	public GameObject statsControls;
	public GameObject playGameLevels;
	public GameObject gadgetShots;
	public GameObject userNameControl;
	public GameObject cheatCodeControl;
	public GameObject creditsText;
	public GameObject backButton;
	[System.NonSerialized] public string sceneNameLevel;
	/// <summary>
	/// Records which right menu is shown, with Empty meaning none. Being non-serialized, it starts
	/// at its Empty initializer rather than an inspector value.
	/// </summary>
	[System.NonSerialized] public MenusRight menuRightShowed = MenusRight.Empty;
	public TouchScrollControl playMenu;
	public TouchScrollControl gadgetsMenu;
	public TouchScrollControl settingMenu;
	public TouchScrollControl shareMenu;
	public TouchScrollControl statsMenu;
	/// <summary>
	/// Chooses which panel BackButtonPressed closes; Home means no pop-up is open.
	/// </summary>
	private MenuStates menuState;

	void Awake () 
	{		
		// Keeps the device screen from dimming while the menu is up.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Start ()
	{
		NotificationCentre.PostNotification(this, "ScreenFadeInFast");
		NotificationCentre.PostNotification(this, "SoundtrackIn");
	}

	void Update()
	{
		// Escape, which Unity also reports for the Android back key, acts like the on-screen back
		// button. With no pop-up open, it only plays the click and reruns HidePopUpBackground.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			BackButtonPressed();
		}
	}
	
	/// <summary>
	/// Starts the chosen menu scrolling in. Empty matches no case and only clears the record.
	/// </summary>
	private void ShowMenuRight (MenusRight newMenu)
	{
		switch (newMenu) 
		{
			case MenusRight.Play:
				playMenu.menuState = TouchScrollControl.MenuStates.Showing;
				break;
			
			case MenusRight.Gadgets:
				gadgetsMenu.menuState = TouchScrollControl.MenuStates.Showing;
				break;
				
			case MenusRight.Settings:
				settingMenu.menuState = TouchScrollControl.MenuStates.Showing;
				break;
			
			case MenusRight.Share:	
				shareMenu.menuState = TouchScrollControl.MenuStates.Showing;
				break;
				
			case MenusRight.Stats:
				statsMenu.menuState = TouchScrollControl.MenuStates.Showing;
				break;
		}
		
		menuRightShowed = newMenu;
	}
	
	public void ShowRightMenu (MenusRight myMenu)
	{		
		NotificationCentre.PostNotification(this, "SoundClickButton");
		
		// For example, with Play showing, tapping Gadgets hides Play and shows Gadgets. Tapping
		// Play again instead hides Play and records Empty.
		if(menuRightShowed.Equals(MenusRight.Empty))
		{
			ShowMenuRight(myMenu);
		}
		else
		{
			switch (menuRightShowed) 
			{
				case MenusRight.Play:
					playMenu.menuState = TouchScrollControl.MenuStates.Hiding;
					break;
				
				case MenusRight.Gadgets:
					gadgetsMenu.menuState = TouchScrollControl.MenuStates.Hiding;
					break;
				
				case MenusRight.Settings:
					settingMenu.menuState = TouchScrollControl.MenuStates.Hiding;	
					break;
				
				case MenusRight.Share:	
					shareMenu.menuState = TouchScrollControl.MenuStates.Hiding;
					break;
					
				case MenusRight.Stats:
					statsMenu.menuState = TouchScrollControl.MenuStates.Hiding;	
					break;
			}
			
			if(menuRightShowed != myMenu)
			{
				ShowMenuRight(myMenu);
			}
			else
			{
				menuRightShowed = MenusRight.Empty;
			}
		}
	}
	
	/// <summary>
	/// Hides the backdrop and back button without posting the enable notifications that
	/// HidePopUpBackground sends, so side-menu touch and tilt stay disabled while a level loads.
	/// </summary>
	public void LoadingGameLevel()
	{
		popUpBackground.SetActive(false);
		backButton.SetActive(false);
		menuState = MenuStates.Home;
	}
	
	public void ShowPopUpBackground (MenuStates newMenuState)
	{
		popUpBackground.SetActive(true);
		// Stored before the switch, which reads menuState to pick the panel to open.
		menuState = newMenuState;
		
		NotificationCentre.PostNotification(this, "SoundClickButton");
		NotificationCentre.PostNotification(this, "MenuRightDisableTouch");
		NotificationCentre.PostNotification(this, "MenuLeftDisableTouch");
		// Darkens the screen behind the pop-up to a partial tint.
		NotificationCentre.PostNotification(this, "ScreenFadeOpaque");
		NotificationCentre.PostNotification(this, "MenuCameraDisableTilt");
		backButton.SetActive(true);
		
		switch (menuState) 
		{
			case MenuStates.EmptyPopUp:
				underConstruction.SetActive(true);
				break;
			
			case MenuStates.ControlsSounds:
				controlsSounds.SetActive(true);
				break;
				
			case MenuStates.Credits:
				creditsText.SetActive(true);
				break;
			
			case MenuStates.ControlsJoypad:
				controlsJoypad.SetActive(true);
				break;
			
			case MenuStates.Stats:
				statsControls.SetActive(true);
				break;
				
			case MenuStates.LoadGameLevel:
				playGameLevels.SetActive(true);
				break;
				
			case MenuStates.Gadgets:
				gadgetShots.SetActive(true);
				break;
				
			case MenuStates.UserName:

				userNameControl.SetActive(true);
				
				string storedUsername = PreviewLabs.PlayerPrefs.GetString("userName", string.Empty);
			
				// An unset or empty stored name is shown as "Default User". If left unchanged,
				// that text is what BackButtonPressed saves when the panel closes.
				if(storedUsername == string.Empty)
				{
					storedUsername = "Default User";
				}
			
				userNameControl.GetComponent<SettingsUserNameControl>().userName = storedUsername;
				break;
			
			case MenuStates.CheatCode:
				cheatCodeControl.SetActive(true);
				break;
		}
	}
	
	private void HidePopUpBackground()
	{		
		popUpBackground.SetActive(false);
		menuState = MenuStates.Home;
		
		NotificationCentre.PostNotification(this, "MenuRightEnableTouch");
		NotificationCentre.PostNotification(this, "MenuLeftEnableTouch");
		NotificationCentre.PostNotification(this, "ScreenFadeInFast");
		NotificationCentre.PostNotification(this, "MenuCameraEnableTilt");
		backButton.SetActive(false);
	}
	
	public void BackButtonPressed()
	{
		NotificationCentre.PostNotification(this, "SoundClickButton");
		
		switch (menuState) 
		{
			case MenuStates.ControlsSounds:
				// Flushes pending PlayerPrefs values changed in this panel before it closes.
				PreviewLabs.PlayerPrefs.Flush();
				controlsSounds.SetActive(false);
				break;
			
			case MenuStates.ControlsJoypad:
				PreviewLabs.PlayerPrefs.Flush();
				controlsJoypad.SetActive(false);
				break;
			
			case MenuStates.Stats:
				statsControls.SetActive(false);
				break;
			
			case MenuStates.EmptyPopUp:
				underConstruction.SetActive(false);
				break;
				
			case MenuStates.Credits:
				creditsText.SetActive(false);
				break;
				
			case MenuStates.LoadGameLevel:
				playGameLevels.SetActive(false);
				break;
			
			case MenuStates.Gadgets:
				gadgetShots.SetActive(false);
				break;
			
			case MenuStates.UserName:
				// The edited name is read from the panel while it is still active, and saved
				// before the panel is deactivated.
				PreviewLabs.PlayerPrefs.SetString("userName", userNameControl.GetComponent<SettingsUserNameControl>().userName);
				PreviewLabs.PlayerPrefs.Flush();	
				userNameControl.SetActive(false);
				break;
			
			case MenuStates.CheatCode:
				cheatCodeControl.SetActive(false);
				break;
		}
		
		// Runs for every state, including Home: it restores touch, tilt and the fade-in, and hides
		// the back button.
		HidePopUpBackground();		
	}
}
