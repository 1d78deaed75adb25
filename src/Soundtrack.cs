/*
 * Fades the attached AudioSource between silence and maxVolume, the saved soundtrack level;
 * SoundtrackIn and GamePlaying start a fade-in, SoundtrackOut and GamePause a fade-out, and Update
 * advances it each frame.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class Soundtrack : MonoBehaviour
{
	enum SoundtrackStates {FadeIn,FadeOut,None};
	private SoundtrackStates soundtrackState=SoundtrackStates.None;
	private float maxVolume;

	void Awake () {
		NotificationCentre.AddObserver (this, "SoundtrackIn");
		NotificationCentre.AddObserver (this, "SoundtrackOut");
		NotificationCentre.AddObserver (this, "GamePause");
		NotificationCentre.AddObserver (this, "GamePlaying");	
		this.maxVolume=PreviewLabs.PlayerPrefs.GetFloat("soundtrackVolume", 0.6f);
	}
	void Update(){
		switch(soundtrackState){
		case SoundtrackStates.FadeIn:
				// A zero target ends the fade-in without starting playback.
				if(maxVolume==0){
					soundtrackState=SoundtrackStates.None;
				}else{
					if(!audio.isPlaying){audio.Play ();}
					// Lerp by deltaTime closes a fraction of the gap each frame, so volume only
					// nears the target; the 0.04 check snaps it and ends the fade.
					audio.volume =Mathf.Lerp(audio.volume,maxVolume,Time.deltaTime*1);
					if(audio.volume>maxVolume-0.04f){
						audio.volume=maxVolume;
						soundtrackState=SoundtrackStates.None;
					}
				} 
			break;
		case SoundtrackStates.FadeOut:
			// Factor 6 fades out six times faster than fading in; below 0.04 playback stops.
			audio.volume =Mathf.Lerp(audio.volume,0,Time.deltaTime*6);
			if(audio.volume<0.04f){
				audio.volume=0;
				audio.Stop();
				soundtrackState=SoundtrackStates.None;
			} 
			break;
		}
	}
	
	/// <summary>
	/// Also sets maxVolume, so later fade-ins aim at this level.
	/// </summary>
	public void SetVolume(float volume){
		audio.volume=volume;
		maxVolume=volume;
		if(volume>0 & !audio.isPlaying){
			audio.Play ();
		}else if(volume==0 & audio.isPlaying){
			audio.Stop ();
		}
	}
	
	public void SoundtrackIn () {
		soundtrackState=SoundtrackStates.FadeIn;
	}
	
	public void SoundtrackOut () {
		soundtrackState=SoundtrackStates.FadeOut;
	}
	
	private void GamePause () {
		soundtrackState=SoundtrackStates.FadeOut;
	}
	
	private void GamePlaying () {
		soundtrackState=SoundtrackStates.FadeIn;
	}
}
