/*
 * Steps the saved SFX volume, shows it as a percentage on the attached GUIText and posts
 * ResetSFXVolume.
 */
using UnityEngine;

public class SoundFXControl : MonoBehaviour {
	private float volume; 
	void Awake(){
		volume=PreviewLabs.PlayerPrefs.GetFloat("sfxVolume", 1);
		ShowVolume(volume);
	}
	public void IncreaseVolume(float value){
		// Clamp01 keeps 0..1, e.g. 0.95 plus 0.1 gives 1, shown "SFX= 100".
		volume = Mathf.Clamp01(volume+value);
		ShowVolume(volume);
		PreviewLabs.PlayerPrefs.SetFloat("sfxVolume", volume);
		NotificationCentre.PostNotification(this,"ResetSFXVolume");
	}
	private void ShowVolume(float volumeValue){
		(this.GetComponent("GUIText") as GUIText).text="SFX= " + Mathf.FloorToInt(volumeValue*100).ToString();
	}
}
