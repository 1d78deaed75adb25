/*
 * Sets the attached AudioSource volume from saved sfxVolume in Awake and reloads it on
 * ResetSFXVolume, which SoundFXControl posts.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class VolumeSFXControl : MonoBehaviour {
	
	
	void Awake () {
		NotificationCentre.AddObserver (this, "ResetSFXVolume");	
		audio.volume=PreviewLabs.PlayerPrefs.GetFloat("sfxVolume",1);
	}
	
	public void ResetSFXVolume(){
		audio.volume=PreviewLabs.PlayerPrefs.GetFloat("sfxVolume");
	}
}
