/*
 * Gives a static trunk a random yaw when created. When a shield trigger enters, the trunk plays
 * its sound, is knocked away from the shield by a 10-unit impulse tilted upward, and is destroyed
 * one second later.
 */
using UnityEngine;
using System.Collections;

public class StillTrunk : MonoBehaviour {
	
	private Transform shieldTrans;
	
	void Awake() {
		transform.eulerAngles = new Vector2(0, Random.Range(0f, 360f));
	}
	
	void OnTriggerEnter(Collider other) {
		
		if(other.CompareTag("makuraShield")) {
			shieldTrans = other.transform;
			audio.Play();
			StartCoroutine(DestroyTrunk(true));
		}
		
	}
		
	IEnumerator DestroyTrunk(bool hit) {
		
		rigidbody.isKinematic = false;
		collider.isTrigger = true;
		rigidbody.AddForce(((transform.position - shieldTrans.position) + (Vector3.up * 0.5f)).normalized * 10, ForceMode.Impulse);
		yield return new WaitForSeconds(1);
		
		
		Destroy(gameObject);
	}
}
