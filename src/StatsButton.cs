/*
 * Stats button for the right menu. A click reaches this class as a TouchPhaseClick message sent by
 * the TouchTextureCTRL base. It opens the Stats popup through the tagged GameController's
 * MenuControls and fills the popup's title and description for the chosen statName. Each
 * description ends with a lifetime counter read from PreviewLabs.PlayerPrefs, which defaults to 0
 * when the key is absent. Right-menu enable and disable notifications switch clickEnabled, so
 * clicks stop while that menu is locked.
 */
using UnityEngine;

public class StatsButton : TouchTextureCTRL 
{
	public GUIText titleName;
	public GUIText description;
	
	private MenuControls gameControlScript;
	
	public enum StatName { None, SpikyPlant, CarnBluePlant, CarnRedPlant, Diamond, Eye, Lantern, Treasure, Infos };
	public StatName statName;
	
	void Awake ()
	{
		NotificationCentre.AddObserver(this, NCNames.MenuRightEnableTouch);
		NotificationCentre.AddObserver(this, NCNames.MenuRightDisableTouch);
		
		// Needs an object tagged GameController that carries MenuControls; if no such object
		// exists, this line fails with a null reference in Awake.
		gameControlScript = GameObject.FindGameObjectWithTag( "GameController" ).GetComponent<MenuControls>();
	}
	
	/// <summary>
	/// Runs only for a touch that began on this texture and ended on it without exceeding the base
	/// class's dead-space limit.
	/// </summary>
	void TouchPhaseClick ()
	{
		gameControlScript.ShowPopUpBackground( MenuControls.MenuStates.Stats );
		
		// StatName.None matches no case, so the popup opens with whatever text it already held.
		switch ( statName )
		{
		case StatName.SpikyPlant:
			titleName.text = "Spiky Plant";
			description.text = "This poisonous plant is a real danger\nfor the forest. Watch out,\ntheir spikes can hurt!\n\nPlants destroyed:\n" 
				+ PreviewLabs.PlayerPrefs.GetInt( "spikyPlantsDestroyedEver", 0 ).ToString();
			break;
		case StatName.CarnBluePlant:
			titleName.text = "Blue Carnivorous Plant";
			description.text = "The Blue Plant is more dangerous\nand faster than the Red Plant!\nAlso its blossom will never\nget stuck into the ground.\n\nPlants killed:\n" 
				+ PreviewLabs.PlayerPrefs.GetInt( "carnPlantsBlueKilledEver", 0 ).ToString();
			break;
		case StatName.CarnRedPlant:
			titleName.text = "Red Carnivorous Plant";
			description.text = "Stay away from this plant, it'll\ntry to bite you! Take the chance\nto defeat it when its blossom\nis wide open or stuck into the ground!\n\nPlants killed:\n" 
				+ PreviewLabs.PlayerPrefs.GetInt( "carnPlantsRedKilledEver", 0 ).ToString();
			break;
		case StatName.Diamond:
			titleName.text = "Diamond";
			description.text = "You can find a Diamond opening\n treasures or killing the dark enemies.\nIt gives you points and also has\nthe power to rigenerate you.\n\nDiamonds found:\n" 
				+ PreviewLabs.PlayerPrefs.GetInt( "diamondFoundEver", 0 ).ToString();
			break;
		case StatName.Eye:
			titleName.text = "Evil Mole";
			description.text = "You can't kill these creatures,\nthey hide underground and stick out\nonly when is dark. Shoot to make them\nrun back to their holes!\n\nMoles defeated:\n" 
				+ PreviewLabs.PlayerPrefs.GetInt( "eyesKilledEver", 0 ).ToString();
			break;
		case StatName.Lantern:
			titleName.text = "Lantern";
			description.text = "This is the power of your light,\nhit the Goblin and grab the\nLantern he drops!\n\nLanterns collected:\n" 
				+ PreviewLabs.PlayerPrefs.GetInt( "lanternsNumEver", 0 ).ToString();
			break;
		case StatName.Treasure:
			titleName.text = "Treasure Chest";
			description.text = "Many Treasure Chests are\nhidden in the forest,\nbut you won't be able to see them\nwithout light!\n\nTreasure Chests discovered:\n" 
				+ PreviewLabs.PlayerPrefs.GetInt( "treasureOpenedEver", 0 ).ToString();
			break;
		case StatName.Infos:
			titleName.text = "Player Info";
			// The stored timePlayed is split by 60, with the remainder padded to two digits; for
			// example, 125 displays as 2:05.
			description.text = "Played time:\n" 
				+ (PreviewLabs.PlayerPrefs.GetInt( "timePlayed", 0 )/60).ToString() + ":" 
				+ (PreviewLabs.PlayerPrefs.GetInt( "timePlayed", 0 )%60).ToString("00")
				+ "\n\nPoints: " 
				+ PreviewLabs.PlayerPrefs.GetInt( "pointsNum", 0 ).ToString();
			break;
		}
	}
	
	// NOTIFICATIONS
	void MenuRightEnableTouch ()
	{
		// While clickEnabled is false, the base Update skips all touch checks for this button.
		clickEnabled = true;
	}
	   
	void MenuRightDisableTouch ()
	{
		clickEnabled = false;
	}
}
