/*
 * Treasure chest opened by the player's shield: it rotates until a threshold, asks the
 * CoinsGenerator for coins scaled by difficulty and disables itself. Each opening is counted for
 * the level and in saved preferences.
 */
using UnityEngine;

public class TreasureTrigger : MonoBehaviour {
	
	public Transform coinsPoint;										//point of instantiate the coins
	
	private CoinsGenerator coinsGenerator;
	
	private bool openTreasure;
	
	private ForestControls forestControl;
	
	private PopUpAlert alertScript;

	private void Awake(){
		coinsGenerator = GameObject.FindGameObjectWithTag("coinsGenerator").GetComponent<CoinsGenerator>();
				
		forestControl = GameObject.FindGameObjectWithTag("GameController").GetComponent<ForestControls>();
		
        alertScript = GameObject.FindGameObjectWithTag("popUpAlert").GetComponent<PopUpAlert>();
	}
	
	private void Update () {
			if(openTreasure){
				
				transform.Rotate(new Vector3(Time.deltaTime*-150,0,0));
				
				// localRotation.x is a quaternion component, not an angle. Below -0.8 the coins
				// are requested with 20 + 20 × difficulty (60 at difficulty 2), and disabling the
				// script makes this run once.
				if(transform.localRotation.x< -.8f){
					
					coinsGenerator.GetCoins(coinsPoint,20+20*forestControl.GetGameDifficulty(),true);
					
					enabled = false;
				}
			}
	}
	
	private void OnTriggerEnter(Collider collider){
		if(collider.CompareTag("makuraShield") && !openTreasure){
			openTreasure = true;

            forestControl.treasureOpened++;
            PreviewLabs.PlayerPrefs.SetInt("treasureOpenedEver", PreviewLabs.PlayerPrefs.GetInt("treasureOpenedEver", 0) + 1);

            // Only the third opening in a level unlocks the Swirl blast, whose identifier plus
            // enabled forms the key, and an earlier unlock skips the alert.
            if (forestControl.treasureOpened == 3 && ! PreviewLabs.PlayerPrefs.GetBool("first-blastenabled",false))
            {
                PreviewLabs.PlayerPrefs.SetBool("first-blastenabled",true);
				alertScript.ShowAlert("Swirl Blast Unlocked!\nSelect it from\nthe Gadgets section!");
            }
		}
	}
}
