/*
 * Lamp pickup: on the player's first contact it plays its sound and posts GotOneLamp. It then
 * rises to height 4 and is destroyed once the sound ends.
 */
using UnityEngine;

public class LampTrigger : MonoBehaviour {

	private bool lampGot;
	
	private void Update () {
		if(lampGot){
			if(transform.position.y<4){
				transform.position += Vector3.up*Time.deltaTime*15;	
			}else if(!audio.isPlaying){				
				Destroy(gameObject);	
			}
		}
	}

	private void OnCollisionEnter(Collision collision){
		foreach (ContactPoint contactPoint in collision.contacts) {
		  if(contactPoint.otherCollider.CompareTag("makuraPlayer")&& !lampGot){						
				audio.Play();
				lampGot = true;

				NotificationCentre.PostNotification(this,"GotOneLamp");
			}
		}
			
	}
}
