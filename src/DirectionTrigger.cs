/*
 * Object knocked away by the player's shield. The first shield trigger disables its collider,
 * plays its sound and picks a target 10 units ahead along the player's facing and 5 up. Update
 * then eases the object there and destroys it after about a second.
 */
using UnityEngine;

public class DirectionTrigger : MonoBehaviour {
	
	private bool isDestroying;
	
	private Transform makuraTransform;
	
	private Vector3 finalPosition;
	
	private float timeTransaction;
	
	private void Awake(){
		makuraTransform  = GameObject.FindGameObjectWithTag("makuraPlayer").transform;
	}

	// Update is called once per frame
	private void Update () {
		
		if(isDestroying){
			transform.position = Vector3.Lerp(transform.position,finalPosition,timeTransaction);
			
			if(timeTransaction>1){
				Destroy(gameObject);
			}
			
			timeTransaction += Time.deltaTime;
		}
	}
	
	private void OnTriggerEnter(Collider other){
		if(other.CompareTag("makuraShield") && ! isDestroying){
			isDestroying = true;
			
			collider.enabled = false;					//the collider is disabled
			finalPosition = transform.position
							+makuraTransform.forward*10
							+Vector3.up*5;
			
			audio.Play();
		}		
	}
}
