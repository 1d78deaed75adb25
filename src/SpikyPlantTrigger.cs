/*
 * Spiky plant that hurts and pushes the player during contact, and pauses that damage while the
 * game is paused or after death. A shield hit disables its collider, adds pointValue and counts
 * the kill in saved preferences. It then sends the plant toward a point 10 units ahead of the
 * player and 5 up.
 */
using UnityEngine;

public class SpikyPlantTrigger : MonoBehaviour {

	public int pointValue = 5;
	
	private bool isDestroying;
		
	private Transform makuraTransform;
	
	private Vector3 finalPosition;
	
	private float timeTransaction;
	
	private PointsCounter pointsCounter;
	private MakuraHealth makuraHealth;
	private MakuraBodyControl makuraBodyControl;
	
	private bool gamePause;
	
	private ForestControls forestControl;
	
	private void Awake(){
		
		GameObject makuraPlayer = GameObject.FindGameObjectWithTag("makuraPlayer");
		
		makuraHealth = makuraPlayer.GetComponent<MakuraHealth>();
		makuraBodyControl = makuraPlayer.GetComponent<MakuraBodyControl>();
		
		makuraTransform  = makuraPlayer.transform;
		
		NotificationCentre.AddObserver(this,"GamePause");		
		NotificationCentre.AddObserver(this,"GamePlaying");
		NotificationCentre.AddObserver(this,"PlayerDie");
		
		forestControl = GameObject.FindGameObjectWithTag("GameController").GetComponent<ForestControls>();

		pointsCounter = GameObject.FindGameObjectWithTag("pointsCounter").GetComponent<PointsCounter>();
	}
	
	private void Update () {
		if(isDestroying){
			// The lerp factor is elapsed time, so each frame covers a growing share of the
			// remaining distance, and the plant reaches the target once the factor passes 1.
			transform.position = Vector3.Lerp(transform.position,finalPosition,timeTransaction);
			
			if(timeTransaction>1){
				Destroy(gameObject);
			}
			
			timeTransaction += Time.deltaTime;
		}
	}

    private void OnCollisionStay(Collision collisionInfo)
    {
        if (gamePause)
            return;

        foreach (ContactPoint contact in collisionInfo.contacts)
        {
            if (contact.otherCollider.CompareTag("makuraPlayer"))
            {
                	// OnCollisionStay repeats every physics step for each player contact, so
                	// damage of 1 plus half the difficulty (2 at difficulty 2) keeps landing while
                	// contact lasts.
                	makuraHealth.GetDamage(1+forestControl.GetGameDifficulty()*.5f,true);						
					makuraBodyControl.GetPushedFrom(transform.position);							
            }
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
			
			pointsCounter.AddPoints(pointValue);
			
			PreviewLabs.PlayerPrefs.SetInt("spikyPlantsDestroyedEver",PreviewLabs.PlayerPrefs.GetInt("spikyPlantsDestroyedEver",0)+1);
		}		
	}
	
	private void GamePause(){
		gamePause = true;
	}
	
	private void PlayerDie(){
		gamePause = true;
	}
	
	private void GamePlaying(){
		gamePause = false;
	}
	
}
