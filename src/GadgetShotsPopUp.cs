/*
 * Holds the shop pop-up state for one gadget. GadgetsShotsButton fills the public shot fields and
 * calls LoadMarket, which reads the saved points and ownership to choose which buttons and
 * messages show. Buying takes two calls to BuyGadget: the first checks points and arms a
 * confirmation, the second spends them. EquipGadget stores the shot's name, damage and delay as
 * the active blast, and each change is flushed through PreviewLabs.PlayerPrefs.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class GadgetShotsPopUp : MonoBehaviour
{
	public GUIText		shotNameTXT;
	public GUIText		shotDescriptionTXT;
	public GUIText		shotCostTXT;
	public GUIText		buyMessageTXT;
	
	public GameObject	buyButton;
	public GameObject	equipButton;
	
	[System.NonSerialized] public	string	shotName;
	[System.NonSerialized] public float		shotDelayShot;
	[System.NonSerialized] public float		shotDamage;
	[System.NonSerialized] public int		shotCost;
	[System.NonSerialized] public bool		shotEnabled;
	
	private int 	numPoints;
	private bool 	alreadyBought;
	private bool	confirmBuyGadget = false;
	
	public void LoadMarket ()
	{
		numPoints = PlayerPrefs.GetInt("pointsNum",0);
		// Every load cancels a pending buy confirmation, so opening another gadget cannot complete
		// a purchase armed for the previous one.
		confirmBuyGadget = false;
		
		if(shotEnabled)
		{
			buyMessageTXT.text = string.Empty;
			alreadyBought = PlayerPrefs.GetBool(shotName + "bought",false);
			// The default blast counts as owned without any saved purchase flag.
			if(alreadyBought || shotName == "default-blast")
			{
				if(PlayerPrefs.GetString("blastName","default-blast") == shotName)
				{
					equipButton.SetActive(false);
					buyMessageTXT.text = "Gadget equipped";
				}else{
					equipButton.SetActive(true);
					buyMessageTXT.text = "You own this Gadget";
				}
				
				buyButton.SetActive(false);
				shotCostTXT.text = string.Empty;
			}else{
				buyMessageTXT.text = string.Empty;
				equipButton.SetActive(false);
				buyButton.SetActive(true);
			}
		}else{
			shotCostTXT.text = string.Empty;
			buyMessageTXT.text = string.Empty;
			equipButton.SetActive(false);
			buyButton.SetActive(false);
		}
	}
	
	public void BuyGadget ()
	{
		if(confirmBuyGadget)
		{
			// Spends from numPoints as read in LoadMarket. For example, 2000 saved points and a
			// cost of 1500 store 500.
			numPoints -= shotCost;
			PlayerPrefs.SetInt("pointsNum",numPoints);
			PlayerPrefs.SetBool(shotName + "bought",true);
			equipButton.SetActive(true);
			buyButton.SetActive(false);
			buyMessageTXT.text = "You can now equip the gadget!";
			shotCostTXT.text = string.Empty;
			confirmBuyGadget = false;
			PlayerPrefs.Flush();
		}else{
			if(shotCost > numPoints)
			{
				buyMessageTXT.text = "Sorry! Not enough points";
				return;
			}
			buyMessageTXT.text = "Click again to buy the Gadget";
			confirmBuyGadget = true;
		}
	}
	
	public void EquipGadget ()
	{
		PlayerPrefs.SetString("blastName",shotName);
		PlayerPrefs.SetFloat("blastDamage",shotDamage);
		PlayerPrefs.SetFloat("blastDelay",shotDelayShot);
		PlayerPrefs.Flush();
		
		equipButton.SetActive(false);
		buyMessageTXT.text = "Gadget equipped";
	}
}
