/*
 * Touch button that forwards a click to the MenuControls component on the object tagged
 * GameController.
 */
using UnityEngine;

public class BackButtonPopUp : TouchTextureCTRL
{
	
	private MenuControls gameControlScript;
	
	void Awake ()
	{
		gameControlScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<MenuControls>();
	}
	
	void TouchPhaseClick ()
	{
		gameControlScript.BackButtonPressed();
	}
}
