/*
 * Drives one trunk that stays hidden and frozen while its AudioSource plays, then animates through
 * the player's position, hurting and pushing the player on contact. A shield hit flings the trunk
 * away and removes the pivot a second later. TrunkStopped instead starts a five-second countdown,
 * after which the trunk sinks and is removed. Pause and resume come through NotificationCentre
 * observers whose names match GamePause and GamePlaying.
 */
using UnityEngine;
using System.Collections;

public class FloatingTrunk : MonoBehaviour {
	
	public GameObject myPivot;
	public GameObject myGM;
	
	public AudioClip trunkOnGroundSound;
	public AudioClip trunkHitSound;
	
	private MakuraHealth makuraHealth;
	private MakuraBodyControl makuraBodyControl;
	private Transform makuraTransform;
	
	private bool gamePause;
	private bool trunkMoving = true;
	
	private Animator trunkAnim;
	/// <summary>
	/// Seconds left before a stopped trunk sinks; counts down only after TrunkStopped.
	/// </summary>
	private float timerSelfDestroy = 5;
	private bool autoDestroy;
	private bool startAnimation;
	
	private ForestControls forestControl;
	
	void Awake() {
		
		GameObject makura = GameObject.FindGameObjectWithTag("makuraPlayer");
		makuraHealth = makura.GetComponent<MakuraHealth>();
		makuraBodyControl = makura.GetComponent<MakuraBodyControl>();
		makuraTransform = makura.transform;
		
		trunkAnim = gameObject.GetComponent<Animator>();
		trunkAnim.speed = 0.0f;
		
		renderer.enabled = false;
		
		NotificationCentre.AddObserver(this, "GamePause");
		NotificationCentre.AddObserver(this, "GamePlaying");
		
		
		forestControl = GameObject.FindGameObjectWithTag("GameController").GetComponent<ForestControls>();
	}
	
	void Update() {
		
		// Runs once, because startAnimation stays true after later clip changes. Speed is 1 plus
		// half the difficulty, capped at 1.3 extra: difficulty 2 gives 2.0, and 3 or more gives
		// 2.3.
		if(!audio.isPlaying && !startAnimation) {
			trunkAnim.speed = (1 + Mathf.Clamp(forestControl.GetGameDifficulty() * 0.5f, 0, 1.3f));
			startAnimation = true;
			renderer.enabled = true;
			// Snaps the pivot to the player, then zeroes its local x, so only the player's y and z
			// in the parent's space are kept.
			myPivot.transform.position = makuraTransform.position;
			myPivot.transform.localPosition = new Vector3(0, myPivot.transform.localPosition.y, myPivot.transform.localPosition.z);
		}

		if(autoDestroy) {
			timerSelfDestroy -= Time.deltaTime;
			if(timerSelfDestroy < 0) {
				autoDestroy = false;
				StartCoroutine(DestroyTrunk(false));
			}
		} else {
			// Above difficulty 4, the pivot keeps following the player every frame until the
			// countdown starts.
			if(forestControl.GetGameDifficulty() > 4) {
				myPivot.transform.position = makuraTransform.position;
				myPivot.transform.localPosition = new Vector3(0, myPivot.transform.localPosition.y, myPivot.transform.localPosition.z);
			}
		}
	}
		
	void OnDisable() {
		Destroy(myGM);
	}
		
	void OnTriggerStay(Collider other) {
			
		if(gamePause) return;
		
		if (other.CompareTag("makuraPlayer")) {
			if(trunkMoving) {
				// Applied on every physics step while a moving trunk overlaps the player: 3 plus
				// 0.3 per difficulty level, capped at 2 extra, so difficulty 4 deals 4.2 per step.
				makuraHealth.GetDamage(3 + Mathf.Clamp(forestControl.GetGameDifficulty() * 0.3f, 0, 2), true);
				makuraBodyControl.GetPushedFrom(transform.position);
			}
		}
		
		// Only the first shield contact flings the trunk: the hit makes its body non-kinematic.
		if (other.CompareTag("makuraShield") && rigidbody.isKinematic) {
			autoDestroy = false;
			StartCoroutine(DestroyTrunk(true));
			audio.Stop();
			audio.clip = trunkHitSound;
			audio.Play();
		}	
	}
		
	IEnumerator DestroyTrunk(bool hit) {
		
		if(hit) {
			trunkMoving = false;
			trunkAnim.enabled = false;
			rigidbody.isKinematic = false;
			collider.isTrigger = true;
			// Impulse of 10 pointing away from the player, tilted upward by the 0.5 offset before
			// normalising.
			rigidbody.AddForce(((transform.position - makuraTransform.position) + (Vector3.up * 0.5f)).normalized * 10, ForceMode.Impulse);
			yield return new WaitForSeconds(1);
		} else {
			// Sinks 0.1 units in ten steps of 0.01, each 0.05 seconds apart.
			int frameX = 0; 
			while(frameX < 10) {
				frameX ++;
				transform.position -= (Vector3.up * 0.01f);
				yield return new WaitForSeconds(0.05f);
			}
		}
		
		Destroy(myPivot);
	}
	
	public void TouchedTheGround() {
		audio.Stop();
		audio.clip = trunkOnGroundSound;
		audio.Play();
	}
	
	/// <summary>
	/// Stops contact damage, makes the collider solid and starts the self-destroy countdown checked
	/// in Update.
	/// </summary>
	public void TrunkStopped() {
		autoDestroy = true;
		trunkMoving = false;
		collider.isTrigger = false;
		trunkAnim.enabled = false;
	}
	
	private void GamePause() {
		gamePause = true;
		trunkAnim.speed = 0;
	}
	
	private void GamePlaying() {
		gamePause = false;
		// The same formula as at launch, so resuming restores the difficulty-based speed rather
		// than 1; a trunk whose warning sound still plays stays frozen.
		if(startAnimation) trunkAnim.speed = (1 + Mathf.Clamp(forestControl.GetGameDifficulty() * 0.5f, 0, 1.3f));
	}

}
