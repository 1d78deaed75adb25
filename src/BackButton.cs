/*
 * Passes a tap on this touch texture to the scene's ForestControls back-button handler.
 */
using UnityEngine;

public class BackButton : TouchTextureCTRL 
{
	private ForestControls gameControlScript;

	void Awake () 
	{
		gameControlScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<ForestControls>();
	}
	
	void TouchPhaseClick() 
	{	
		gameControlScript.BackButtonPressed();
	}
}
