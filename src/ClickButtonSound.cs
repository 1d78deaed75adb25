/*
 * Plays the attached AudioSource on SoundClickButton unless its volume is zero.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class ClickButtonSound : MonoBehaviour
{
	void Awake () {
		NotificationCentre.AddObserver (this, "SoundClickButton");
	}
	
	public void SoundClickButton () {
		if(audio.volume>0){
			audio.Play();
		}
	}
}
