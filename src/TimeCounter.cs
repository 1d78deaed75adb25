/*
 * Counts play time in FixedUpdate while not paused and shows it as two-digit minutes and seconds.
 * GamePause and GamePlaying toggle the pause flag, and GetSeconds returns the whole seconds
 * counted so far.
 */
using UnityEngine;

public class TimeCounter : MonoBehaviour 
{
	public GUIText secondUnits;
	public GUIText minuteUnits;
	
	private float timerSeconds;
	private bool gamePause;
		
	void Awake () 
	{
		NotificationCentre.AddObserver(this, "GamePlaying");
		NotificationCentre.AddObserver(this, "GamePause");
		minuteUnits.text = "00";
	}
	
	void FixedUpdate ()
	{
		if(gamePause)
		{
			return;
		}
		
		timerSeconds += Time.deltaTime;
		
		// Inside FixedUpdate, deltaTime is the fixed step. For example, 125.7 s displays as 02:05.
		int minutes = Mathf.FloorToInt(timerSeconds / 60);
		int seconds = Mathf.FloorToInt(timerSeconds % 60);
		
		minuteUnits.text = string.Format("{0:00}", minutes);
		secondUnits.text = string.Format("{0:00}", seconds);
	}
	
	public int GetSeconds ()
	{
		return Mathf.FloorToInt(timerSeconds);
	}
	
	private void GamePause ()
	{
		gamePause = true;
	}
	
	private void GamePlaying ()
	{
		gamePause = false;
	}
}
