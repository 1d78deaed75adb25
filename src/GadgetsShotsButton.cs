/*
 * One gadget tile in the gadgets menu. The enum value set in the inspector fixes the shot's name,
 * title, delay, damage and cost in Awake. EnableGadget reads the saved unlock flag for the swirl
 * and wave shots and swaps in their unlocked texture and description; the light shot needs no flag
 * because shotEnabled starts true. A click opens the gadgets pop-up, copies the shot data into the
 * shared GadgetShotsPopUp and calls LoadMarket, so the pop-up reflects the last tile tapped.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class GadgetsShotsButton : TouchTextureCTRL
{
	
	public GadgetsShotsButton.ShotButton shotButton;
	public GadgetShotsPopUp gadgetShotsPopUp;
	
	private MenuControls	gameControlScript;
	
	private string			shotName;
	private string			shotNameTitle;
	private string			shotDescription;
	
	private float			shotDelayShot;
	private float			shotDamage;
	private int				shotCost;
	
	private bool			shotEnabled = true;
	
	void Awake ()
	{
		NotificationCentre.AddObserver(this, "MenuRightEnableTouch");
		NotificationCentre.AddObserver(this, "MenuRightDisableTouch");
		
		gameControlScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<MenuControls>();
	
		// Swirl and wave descriptions are set later by EnableGadget, which picks the locked or
		// unlocked text.
		switch(shotButton){
			case ShotButton.LightShot:
				shotName		= "default-blast";
				shotNameTitle	= "Light Blast";
				shotDescription = "Default blast, use it to defeat enemies.\nVelocity: Fast\nRange: Short\nDamage: Low";
				shotDelayShot = 0.1f;
				shotDamage    = 15;
				shotCost	  = 0;
			break;
			
			case ShotButton.SwirlShot:
				shotName		= "first-blast";
				shotNameTitle	= "Swirl Blast";
				shotDelayShot   = 1f;
				shotDamage      = 100;
				shotCost	  	= 1500;
			break;
			
			case ShotButton.WaveShot:
				shotName		= "second-blast";
				shotNameTitle	= "Wave Blast";
				shotDelayShot   = 0.7f;
				shotDamage      = 50;
				shotCost		= 4000;
			break;
		}
		// Called here and again by the cheat-code control after it saves the unlock flags, so the
		// tile can change without reloading the menu.
		EnableGadget();
	}
	
	public void EnableGadget ()
	{
		switch(shotButton){
			case ShotButton.SwirlShot:
				shotEnabled 		= PlayerPrefs.GetBool("first-blastenabled",false);
				if(shotEnabled){
					guiTexture.texture  = Resources.Load("Textures/Menu Gadgets/Shot Swirl") as Texture;
					shotDescription = "A vortex of energy.\nVelocity: Slow\nRange: Medium\nDamage: High";
				}else{
					shotDescription = "A vortex of energy.\nVelocity: Slow\nRange: Medium\nDamage: High\n\nTo unlock this Gadget:\nOpen at least three treasures in one level.";
				}
			break;
			
			case ShotButton.WaveShot:
				shotEnabled    		= PlayerPrefs.GetBool("second-blastenabled",false);
				if(shotEnabled){
					guiTexture.texture  = Resources.Load("Textures/Menu Gadgets/Shot Wave") as Texture;
					shotDescription = "Generate large wave of power!\nVelocity: Medium\nRange: Long\nDamage: Medium";
				}else{
					shotDescription = "Generate large wave of power!\nVelocity: Medium\nRange: Long\nDamage: Medium\n\nTo unlock this Gadget:\nGain 5000 points";
				}
			break;
		}
	}
	
	void TouchPhaseClick ()
	{
		gameControlScript.ShowPopUpBackground(MenuControls.MenuStates.Gadgets);
		
		// These fields must be set before LoadMarket, which reads shotName, shotEnabled and
		// shotCost to choose the buttons and messages.
		gadgetShotsPopUp.shotName			= shotName;
		gadgetShotsPopUp.shotNameTXT.text 	= shotNameTitle;
		gadgetShotsPopUp.shotDescriptionTXT.text 	= shotDescription;
		gadgetShotsPopUp.shotEnabled 				= shotEnabled;
		// The cost text is always written here; LoadMarket clears it when the gadget is owned or
		// locked.
		gadgetShotsPopUp.shotCostTXT.text 	= "Cost: " + shotCost.ToString() + "p" ;
		gadgetShotsPopUp.shotCost 					= shotCost;
		gadgetShotsPopUp.shotDelayShot  			= shotDelayShot;
		gadgetShotsPopUp.shotDamage   				= shotDamage;
		
		gadgetShotsPopUp.LoadMarket();
	}
	
	void MenuRightEnableTouch ()
	{
		clickEnabled = true;
	}
	
	void MenuRightDisableTouch ()
	{
		clickEnabled = false;
	}
	
	public enum ShotButton
	{
		LightShot,
		SwirlShot,
		WaveShot,
	}
}
