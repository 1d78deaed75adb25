/*
 * Swirl shot effect whose Animator freezes on pause. ShotDone hides the swirl, waits for its
 * AudioSource to finish, then destroys the object.
 */
using UnityEngine;
using System.Collections;

public class SwirlBlast : MonoBehaviour
{
	public Renderer	swirlRenderer;
	
	private Animator swirlAnim;
	
	void Awake ()
	{
		swirlAnim = GetComponent<Animator>();
		
		NotificationCentre.AddObserver(this,"GamePause");
		NotificationCentre.AddObserver(this,"GamePlaying");
	}
	
	IEnumerator ShotDone ()
	{
		// Stopping the animator keeps the hidden swirl from animating while the sound finishes.
		swirlAnim.speed = 0;
		swirlRenderer.enabled = false;
		while(audio.isPlaying){
			yield return null;
		}
		Destroy(gameObject);
	}
	
	void GamePause ()
	{
		swirlAnim.speed = 0;
	}
	
	void GamePlaying ()
	{
		swirlAnim.speed = 1;
	}
}
