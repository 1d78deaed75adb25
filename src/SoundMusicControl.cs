/*
 * Steps the music volume, shows it on the attached GUIText, passes it to soundtrackScript, which
 * must be assigned, and saves it.
 */
using UnityEngine;

public class SoundMusicControl : MonoBehaviour {
	public Soundtrack soundtrackScript;
	private float volume; 
	void Awake(){
		// The 0.6 default matches Soundtrack's, so both agree when nothing is saved.
		volume=PreviewLabs.PlayerPrefs.GetFloat("soundtrackVolume", 0.6f);
		ShowVolume(volume);
	}
	public void IncreaseVolume(float value){
		volume = Mathf.Clamp01(volume+value);
		ShowVolume(volume);
		soundtrackScript.SetVolume(volume);
		PreviewLabs.PlayerPrefs.SetFloat("soundtrackVolume", volume);
	}
	private void ShowVolume(float volumeValue){
		(this.GetComponent("GUIText") as GUIText).text="Music= " + Mathf.FloorToInt(volumeValue*100).ToString();
	}
	
}
