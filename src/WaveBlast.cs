/*
 * Wave shot effect with two renderers whose Animator freezes on pause. ShotDone hides both
 * renderers and waits until its AudioSource stops playing. It then destroys the object, so the
 * sound is not cut off.
 */
using UnityEngine;
using System.Collections;

public class WaveBlast : MonoBehaviour
{
	
	public Renderer	waveRendererOne;
	public Renderer	waveRendererTwo;
	
	private Animator waveAnim;
	
	void Awake ()
	{
		waveAnim = GetComponent<Animator>();
		
		NotificationCentre.AddObserver(this,"GamePause");
		NotificationCentre.AddObserver(this,"GamePlaying");
	}
	
	IEnumerator ShotDone ()
	{
		waveAnim.speed = 0;
		waveRendererOne.enabled = waveRendererTwo.enabled = false;
		while(audio.isPlaying){
			yield return null;
		}
		Destroy(gameObject);
	}
	
	void GamePause ()
	{
		waveAnim.speed = 0;
	}
	
	void GamePlaying ()
	{
		waveAnim.speed = 1;
	}
}
