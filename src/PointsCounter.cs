/*
 * Keeps the round's score, shows it in the attached GUIText, and unlocks the second blast.
 * AddPoints and the GotOneLamp notification (50 points each) add to the round score. Until the
 * unlock is saved, AddPoints also adds to a lifetime total seeded from pointsNumEver.
 */
using UnityEngine;

public class PointsCounter : MonoBehaviour 
{
	private int numberPoints;
	private int numberPointsEver;
	private bool agenShotEnabled;
	private PopUpAlert alertScript;
	
	void Awake () 
	{
		NotificationCentre.AddObserver(this, "GotOneLamp");
		alertScript = GameObject.FindGameObjectWithTag("popUpAlert").GetComponent<PopUpAlert>();
		
		agenShotEnabled = PreviewLabs.PlayerPrefs.GetBool("second-blastenabled", false);
		
		if(!agenShotEnabled)
		{
			numberPointsEver = PreviewLabs.PlayerPrefs.GetInt("pointsNumEver", 0);
		}
	}
	
	public int GetNumberPoints()
	{
		return numberPoints;
	}
	
	public void AddPoints (int value)
	{
		numberPoints += value;
		
		guiText.text = numberPoints.ToString();
		
		if(!agenShotEnabled)
		{
			numberPointsEver += value;
			
			// For example, 4,900 saved plus 150 this round reaches 5,050 and unlocks it. Lamp
			// points never count toward this total.
			if(numberPointsEver >= 5000)
			{
				PreviewLabs.PlayerPrefs.SetBool("second-blastenabled", true);
				agenShotEnabled = true;
				alertScript.ShowAlert("Wave Blast Unlocked!\nSelect it from\nthe Gadgets section!");
			}
		}
	}
	
	public void GotOneLamp ()
	{
		numberPoints += 50;
		guiText.text = numberPoints.ToString();
	}
}
