/*
 * Shows the pause buttons and background on pause, and hides both on play or dashboard.
 * HidePauseButtons and ShowPauseButtons toggle only the buttons and leave the background as it is.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

	public GameObject[] buttons;
	public GameObject backGroundTexture;

	private void Awake(){
		NotificationCentre.AddObserver(this,"GamePause");
		NotificationCentre.AddObserver(this,"GamePlaying");
		NotificationCentre.AddObserver(this,"GameDashBoard");
		
		NotificationCentre.AddObserver(this,"HidePauseButtons");
		NotificationCentre.AddObserver(this,"ShowPauseButtons");
	
	}
	
	private void HideButtons(){
		foreach(GameObject button in buttons){
			button.SetActive(false);
		}
	}
	
	private void ShowButtons(){
		foreach(GameObject button in buttons){
			button.SetActive(true);
		}
	}
	
	public void GamePause(){
		ShowButtons();
		backGroundTexture.SetActive(true);
	}
	
	public void GamePlaying(){
		HideButtons();
		backGroundTexture.SetActive(false);
	}
	
	public void GameDashBoard(){
		HideButtons();
		backGroundTexture.SetActive(false);
	}
	
	public void HidePauseButtons(){
		HideButtons();
	}
	
	public void ShowPauseButtons(){
		ShowButtons();	
	}
}
