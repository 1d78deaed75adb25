/*
 * Notifications icon that posts the click sound, reopens the alert for three seconds and hides
 * itself.
 */
using UnityEngine;

public class PopUpAlertNotificationsButton : TouchTextureCTRL {

	public PopUpAlert AlertScript;
	
	private void TouchPhaseClick(){
		NotificationCentre.PostNotification(this,"SoundClickButton");
		AlertScript.NotificationsClick();
		gameObject.SetActive(false);
	}
}
