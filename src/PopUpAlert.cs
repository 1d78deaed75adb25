/*
 * Stacked alert pop-up. ShowAlert(string) pushes a message onto alertsList and shows it with a
 * sound, adds a count when more than one is queued, and starts a 3-second timer. When FixedUpdate
 * runs the timer out, the pop-up hides and the notifications icon appears. Tapping the icon
 * reopens the newest message, and CloseAlert drops it to show the one beneath.
 */
using UnityEngine;
using System.Collections;

public class PopUpAlert : MonoBehaviour {

	public GameObject background;
	public GameObject backButton;
	public GameObject alertText;
	public GameObject alertNumbers;
	public GameObject notificationsIco;

	private bool showAlert;
	
	private float timerAlertCloses;

	private ArrayList alertsList = new ArrayList();
	private bool gamePause;

	private void Awake(){
		NotificationCentre.AddObserver(this,"GamePause");
		NotificationCentre.AddObserver(this,"GamePlaying");
		NotificationCentre.AddObserver(this,"GameDashBoard");
		NotificationCentre.AddObserver(this,"PlayerDie");
	}

	private void FixedUpdate(){
		
		if (showAlert && ! gamePause){
			
			// The countdown only runs while not paused, so a pause freezes the remaining time.
			timerAlertCloses -= Time.deltaTime;
			
			if(timerAlertCloses<0){
				notificationsIco.SetActive(true);
				HideAlert();
			}
		}
	}
	
	private void ShowAlert (){
		background.SetActive(true);
		backButton.SetActive(true);
		alertText.SetActive(true);
		
		showAlert = true;
		
		// The count label appears only for two or more messages; its text is set by the callers
		// before this runs.
		if(alertsList.Count>1){
			alertNumbers.SetActive(true);
		}
		
	}
	
		
	public void NotificationsClick(){
		timerAlertCloses = 3;
		ShowAlert();
	}
	
	//Close the current alert after the back button is pressed
	public void CloseAlert (){
		// Back shows only with a message stacked: closing the last one takes the icon too.
		alertsList.RemoveAt(alertsList.Count-1);
		
		if(alertsList.Count>0){
			alertText.guiText.text = alertsList[alertsList.Count-1].ToString();
			
			timerAlertCloses = 3;
									
			if(alertsList.Count>1){
				alertNumbers.SetActive(true);
								
				alertNumbers.guiText.text = "("+alertsList.Count+")";
			}else{
				alertNumbers.SetActive(false);
			}				
				
		}else{
			HideAlert();			
			notificationsIco.SetActive(false);
			showAlert = false;
		}
		
	}
	
	public void HideAlert(){
		background.SetActive(false);
		
		backButton.SetActive(false);
		alertText.SetActive(false);
		alertNumbers.SetActive(false);
	}
	
	public void ShowAlert(string message){
		
		timerAlertCloses = 3;
		
		alertsList.Add(message);
		
		alertText.guiText.text = message;

		ShowAlert();
		
		if(!audio.isPlaying) audio.Play();

		if(alertsList.Count>1){
			alertNumbers.SetActive(true);
								
			alertNumbers.guiText.text = "("+alertsList.Count+")";
		}

	}

	public void GamePause(){
		HideAlert();
		gamePause = true;
	}
	
	public void GamePlaying(){
		gamePause = false;
		// Resuming redisplays an alert that was open before the pause, with its timer where it
		// stopped.
		if(showAlert) ShowAlert();
	}
	
	public void GameDashBoard(){
		HideAlert();
		showAlert = false;
	}

	public void PlayerDie(){
		showAlert = false;
		HideAlert();
	}

}
