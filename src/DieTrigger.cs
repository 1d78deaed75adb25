/*
 * When the player enters, deals 100 damage to its MakuraHealth and plays any attached AudioSource.
 */
using UnityEngine;

public class DieTrigger : MonoBehaviour {
	
	void OnTriggerEnter(Collider collider) {
		
		if (collider.CompareTag("makuraPlayer")) {
			MakuraHealth makuraHealth = collider.gameObject.GetComponent<MakuraHealth>();
			makuraHealth.GetDamage(100, false);
			if(audio) {
				audio.Play();
			}
		}
	}
}
