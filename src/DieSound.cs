/*
 * Plays the attached AudioSource from PlayerDie, registered in Awake.
 */
using UnityEngine;

public class DieSound : MonoBehaviour
{
	void Awake () {
		NotificationCentre.AddObserver (this, "PlayerDie");
	}
	
	private void PlayerDie () {
		audio.Play ();
	}
}
