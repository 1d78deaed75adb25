/*
 * Buy button in the gadget pop-up that plays the click sound and forwards to BuyGadget.
 */
using UnityEngine;

public class GadgetsShotsBuy : TouchTextureCTRL
{
	public GadgetShotsPopUp gadgetShotsPopUp;
	
	void TouchPhaseClick ()
	{
		NotificationCentre.PostNotification(this,"SoundClickButton");
		gadgetShotsPopUp.BuyGadget();
	}
}
