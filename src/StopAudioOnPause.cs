/*
 * Stops the attached AudioSource on GamePause and plays it from the start on GamePlaying.
 */
using UnityEngine;

public class StopAudioOnPause : MonoBehaviour
{
	void Awake () {
		NotificationCentre.AddObserver (this, "GamePlaying");	
		NotificationCentre.AddObserver (this, "GamePause");	
	}
	
	public void GamePause () {
		audio.Stop();
	}
	
	public void GamePlaying () {
		audio.Play();
	}
}
