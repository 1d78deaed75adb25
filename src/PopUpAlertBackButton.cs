/*
 * Back button that posts the click-sound notification and closes the newest alert.
 */
using UnityEngine;

public class PopUpAlertBackButton : TouchTextureCTRL {
	public PopUpAlert AlertScript;
	
	private void TouchPhaseClick(){
		NotificationCentre.PostNotification(this,"SoundClickButton");
		AlertScript.CloseAlert();
	}
}
