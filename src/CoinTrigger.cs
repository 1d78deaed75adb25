/*
 * Coin pickup that tints its emissive colour by value. On first contact with the player it adds
 * its points to the PointsCounter, then floats upward while its sound plays and destroys itself.
 * Coins flagged autoSelfDestroy vanish after 15 seconds if no one collects them.
 */
using UnityEngine;

public class CoinTrigger : MonoBehaviour {

	public int points;	
	
	[System.NonSerialized]
	public bool autoSelfDestroy = false;
	
	
	private PointsCounter pointsCounter;
	
	private bool destroyDiamond;
	
	private float timerSelfDestroy = 15;
	
	private void Awake(){
		pointsCounter = GameObject.FindGameObjectWithTag("pointsCounter").GetComponent<PointsCounter>();
		
		audio.Play();
	}
	
	private void Start(){

		// Thresholds are checked highest first: 200 points gives magenta, 30 green and 10 blue,
		// while 5 or less keeps the material's own colour.
		if(points>125){
			renderer.material.SetColor("_EmissiveColor",Color.magenta);
		}else if(points>25){
			renderer.material.SetColor("_EmissiveColor",Color.green);
		}else if(points>5){
			renderer.material.SetColor("_EmissiveColor",Color.blue);
		}
	}
	
	private void Update () {
		if(destroyDiamond){
			if(audio.isPlaying){
				transform.position += Vector3.up*Time.deltaTime*10;					
			}else{
				Destroy(gameObject);
			}
		}else if(autoSelfDestroy){
			//if is a generated item, the item is destroyed after certain time
			timerSelfDestroy -= Time.deltaTime;
			
			if(timerSelfDestroy<0){
				Destroy(gameObject);
			}
		}
	}
	
	private void OnCollisionEnter(Collision collision){
		foreach (ContactPoint contactPoint in collision.contacts) {
		  if(contactPoint.otherCollider.CompareTag("makuraPlayer") && !destroyDiamond){
					DestroyDiamond();															
			}
		}
			
	}
	
	private void DestroyDiamond(){
				
			// Set first so the remaining contacts checked in the collision loop cannot add the
			// points again.
			destroyDiamond = true;
						
			pointsCounter.AddPoints(points);

			collider.enabled = false;
			rigidbody.isKinematic = true;
			
			audio.Play();
	}
}
