/*
 * A checkbox for the saved freeJoypad preference. Awake reads it with a default of false, and each
 * click flips it, stores it and redraws it by loading the on or off texture from Resources.
 */
using UnityEngine;

public class CheckerJoypad : TouchTextureCTRL 
{
	private bool freeJoypad;

	void Awake () 
	{
		freeJoypad = PreviewLabs.PlayerPrefs.GetBool("freeJoypad", false);
		SetChecker();
	}

	void TouchPhaseClick () 
	{
		NotificationCentre.PostNotification(this, "SoundClickButton");
		freeJoypad = !freeJoypad;
		PreviewLabs.PlayerPrefs.SetBool("freeJoypad", freeJoypad);
		SetChecker();
	}
	
	void SetChecker () 
	{
		if(freeJoypad)
		{
			guiTexture.texture = Resources.Load("Textures/Generics/checked-on") as Texture;
		}
		else
		{
			guiTexture.texture = Resources.Load("Textures/Generics/checked-off") as Texture;
		}
	}
}
