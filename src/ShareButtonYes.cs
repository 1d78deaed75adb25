/*
 * A click plays the button sound and raises clicked, which ScreenshotCountDown reads and then
 * clears.
 */
using UnityEngine;

public class ShareButtonYes : TouchTextureCTRL
{
    public bool clicked;

	void TouchPhaseClick()
	{
        NotificationCentre.PostNotification (this, "SoundClickButton");
        clicked=true;
	}
}
