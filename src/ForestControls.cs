/*
 * Holds the forest scene's shared state: the pause-menu state machine, driven by Escape or
 * BackButtonPressed; the difficulty that other scripts read through GetGameDifficulty; and
 * lamp-based progression. Difficulty starts from the saved level choice and rises by one with
 * every second lamp collected. Unlocking a level saves the new count to PreviewLabs.PlayerPrefs at
 * once and shows a pop-up alert.
 */
using UnityEngine;

public class ForestControls : MonoBehaviour {
	
	public enum GameStates {
			Pause,
			Playing, 
			DashBoard,
			SoundsControl,
		JoypadControl,
	}
	
	public GameObject backButton;
	public BackButton pauseButtonScript;
	public GameObject pauseBackground;
	
	public GameObject quitButton;
	public GameObject soundsButton;
	public GameObject soundsControls;
	public GameObject joypadButton;
	public GameObject joypadControl;
	
	
	public int treasureOpened{get;set;}
	private int numLanternsGot;
	
	private int gameDifficulty;
	
	private int levelDifficultySelected;
	/// <summary>
	/// Number of unlocked levels, read from saved prefs with a default of 1.
	/// </summary>
	private int numLevelsEnabled = 1;
	
	private ForestControls.GameStates gameState = GameStates.Playing;
	
	private PopUpAlert alertScript;
		
	void Awake() {
		
		// Keeps the device screen from dimming during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		NotificationCentre.AddObserver(this, "GameDashBoard");
		NotificationCentre.AddObserver(this, "GotOneLamp");
		
		alertScript = GameObject.FindGameObjectWithTag("popUpAlert").GetComponent<PopUpAlert>();
		
		treasureOpened = 0;
		
		levelDifficultySelected = PreviewLabs.PlayerPrefs.GetInt("LevelDifficultySelected");
		numLevelsEnabled = PreviewLabs.PlayerPrefs.GetInt("numLevelsEnabled", 1);
		
		// Selection 2 starts difficulty at 2 and selection 3 at 4; any other value leaves it at 0.
		switch(levelDifficultySelected) {
			case 2: gameDifficulty = 2; break;
			case 3: gameDifficulty = 4; break;
		}
		
	}
	
	void Start () {
		
		NotificationCentre.PostNotification(this, "ScreenFadeInFast");
		
		NotificationCentre.PostNotification(this, "SoundtrackIn");
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.Escape)) {
			BackButtonPressed();
		}
	}
		
	public void BackButtonPressed() {
			
		NotificationCentre.PostNotification(this, "SoundClickButton");
		
		// DashBoard has no case, so Back only plays the click sound there.
		switch(gameState) {
			
			case GameStates.Playing:
				
				// The on-screen pause button is disabled while the menu is open and re-enabled on
				// resume.
				pauseButtonScript.clickEnabled = false;
				gameState = GameStates.Pause;
				NotificationCentre.PostNotification(this, "GamePause");
				pauseBackground.SetActive(true);
				ShowPauseButtons(true);
				
				backButton.SetActive(true);
				break;
				
			case GameStates.Pause:
				
				gameState = GameStates.Playing;
				pauseButtonScript.clickEnabled = true;
				NotificationCentre.PostNotification(this, "GamePlaying");
				pauseBackground.SetActive(false);
				ShowPauseButtons(false);
				backButton.SetActive(false);
				break;
			
			// Leaving the sound or joypad panel saves prefs and returns to Pause, showing all
			// three menu buttons again.
			case GameStates.SoundsControl:
				
				PreviewLabs.PlayerPrefs.Flush();
				ShowPauseButtons(true);
				gameState = GameStates.Pause;
				soundsControls.SetActive(false);
			
				NotificationCentre.PostNotification(this, "SoundtrackOut");
				break;
				
			case GameStates.JoypadControl:
				
				PreviewLabs.PlayerPrefs.Flush();
				ShowPauseButtons(true);
				gameState = GameStates.Pause;
				joypadControl.SetActive(false);
				break;
		}
	}
	
	private void ShowPauseButtons(bool show) {
		quitButton.SetActive(show);
		soundsButton.SetActive(show);
		joypadButton.SetActive(show);
	}
	
	/// <summary>
	/// Keeps the sounds button visible and hides the other two; ShowJoypadControl mirrors this for
	/// the joypad button.
	/// </summary>
	public void ShowSoundControls() {
		gameState = GameStates.SoundsControl;
		soundsControls.SetActive(true);	
		joypadButton.SetActive(false);
		quitButton.SetActive(false);
		
	
	}
	
	public void ShowJoypadControl() {
		gameState = GameStates.JoypadControl;
		joypadControl.SetActive(true);	
		soundsButton.SetActive(false);
		quitButton.SetActive(false);
		
	
	}
	
	public int GetGameDifficulty() {
		return gameDifficulty;
	}
	
	
	public void GameDashBoard() {
		gameState = GameStates.DashBoard;
		pauseBackground.SetActive(false);
		soundsButton.SetActive(false);
		joypadButton.SetActive(false);
		quitButton.SetActive(false);
		backButton.SetActive(false);
	}
	
	public void GotOneLamp() {
		
		numLanternsGot ++;
		
		// Example with selection 2: lamps 2 and 4 raise difficulty to 3 and then to 4.
		if(numLanternsGot % 2 == 0) {
			gameDifficulty ++;
		}
		
		// Each unlock needs the exact lamp count and the previous level count, so it fires at most
		// once per run and never lowers a higher saved count.
		if(levelDifficultySelected == 1 && numLanternsGot == 2 && numLevelsEnabled == 1) {
			numLevelsEnabled = 2;
			
			PreviewLabs.PlayerPrefs.SetInt("numLevelsEnabled", numLevelsEnabled);
			PreviewLabs.PlayerPrefs.Flush();
			alertScript.ShowAlert("Congratulations!\nThe normal level is unlocked!");
		}
		
		if(levelDifficultySelected == 2 && numLanternsGot == 4 && numLevelsEnabled == 2) {
			numLevelsEnabled = 3;
			
			PreviewLabs.PlayerPrefs.SetInt("numLevelsEnabled", numLevelsEnabled);
			PreviewLabs.PlayerPrefs.Flush();
			alertScript.ShowAlert("Congratulations!\nThe hard level is unlocked!");
		}
	}
	
}
