/*
 * Equip button in the gadget pop-up that plays the click sound and forwards to EquipGadget.
 */
using UnityEngine;

public class GadgetsShotsEquip : TouchTextureCTRL
{
	public GadgetShotsPopUp gadgetShotsPopUp;
	
	void TouchPhaseClick ()
	{
		NotificationCentre.PostNotification(this,"SoundClickButton");
		gadgetShotsPopUp.EquipGadget();
	}
}
