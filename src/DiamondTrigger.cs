/*
 * Diamond pickup that acts on the player's first contact. It adds points and health scaled by game
 * difficulty and counts the find in saved preferences. It then rises while its sound plays before
 * destroying itself, and spawned diamonds flagged autoSelfDestroy expire after 15 seconds.
 */
using UnityEngine;

public class DiamondTrigger : MonoBehaviour {

	[System.NonSerialized]
	public bool autoSelfDestroy = false;
	
	private int points;
	private float health;
	
	private PointsCounter pointsCounter;
	private MakuraHealth makuraHealth;
	
	private bool destroyDiamond;
	
	private ForestControls forestControl;
	
	private float timerSelfDestroy = 15;
	
	private void Awake(){
		forestControl = GameObject.FindGameObjectWithTag("GameController").GetComponent<ForestControls>();
		
		// Difficulty 2 gives 70 points. Health is 30 minus twice the difficulty, clamped to 0..10,
		// so it stays 10 up to difficulty 10, falls to 8 at 11 and reaches 0 at 15.
		points = 50+forestControl.GetGameDifficulty()*10;
		health = Mathf.Clamp((30-forestControl.GetGameDifficulty()*2),0,10);
		
		pointsCounter = GameObject.FindGameObjectWithTag("pointsCounter").GetComponent<PointsCounter>();
		makuraHealth = GameObject.FindGameObjectWithTag("makuraPlayer").GetComponent<MakuraHealth>();
		
		audio.Play();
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
		  if(contactPoint.otherCollider.CompareTag("makuraPlayer")&& !destroyDiamond){						
			
				// Flag set first so the remaining contacts in this loop are skipped.
				destroyDiamond = true;
				
				pointsCounter.AddPoints(points);
				makuraHealth.GetHealth(health);

				collider.enabled = false;
				rigidbody.isKinematic = true;
			
				audio.Play();
				
				PreviewLabs.PlayerPrefs.SetInt("diamondFoundEver",PreviewLabs.PlayerPrefs.GetInt("diamondFoundEver",0)+1);				
			}
		}
			
	}
	

}
