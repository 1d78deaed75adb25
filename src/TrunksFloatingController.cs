/*
 * Spawns floating trunks under the tagged holder while the player stays inside this trigger, once
 * the AudioSource's sound has finished. Shots are spaced by a delay that shrinks as difficulty
 * rises.
 */
using UnityEngine;

public class TrunksFloatingController : MonoBehaviour {
	
	public GameObject trunkGM;
	public AudioClip trunkStartSound;
	
	public Transform floatingTrunksHolder;
	private float trunksDelay = 5;
	/// <summary>
	/// Starting far in the past lets the first trunk fire as soon as the sound ends.
	/// </summary>
	private float trunksShotLastTime = -100;
	
	private bool gamePause;
	private float gamePauseTimer;
	
	private bool enableTrunks;
	private ForestControls forestControl;
	
	void Awake() {
		NotificationCentre.AddObserver(this, "GamePause");
		NotificationCentre.AddObserver(this, "GamePlaying");
		
		floatingTrunksHolder = GameObject.FindGameObjectWithTag("floatingTrunksHolder").transform;
		forestControl = GameObject.FindGameObjectWithTag("GameController").GetComponent<ForestControls>();
		// Difficulty 0 gives 5 seconds and 4 gives 3; 7 or more reaches the 1.5-second floor.
		trunksDelay = 5 - Mathf.Clamp(forestControl.GetGameDifficulty() * 0.5f, 0, 3.5f);
		
	}
		
	void OnTriggerEnter(Collider other) {
		
		if(other.CompareTag("makuraPlayer")) {
			enableTrunks = true;
			if(!audio.isPlaying) audio.Play();
		}
	}
	
	void OnTriggerStay(Collider other) {
		
		if(gamePause || !enableTrunks) return;
		if(audio.isPlaying) return;
		
		if (other.CompareTag("makuraPlayer")) {
			
			if(Time.time - trunksShotLastTime > trunksDelay) {
				GameObject tempGO = Instantiate(trunkGM, transform.position, transform.rotation) as GameObject;
				tempGO.transform.parent = floatingTrunksHolder;
				trunksShotLastTime = Time.time;
			}
		}	
	}

	void OnTriggerExit(Collider other) {
		
		if(other.CompareTag("makuraPlayer")) {
			enableTrunks = false;
		}
	}
	
	private void GamePause() {
		gamePause = true;
		gamePauseTimer = Time.time;
	}
	
	private void GamePlaying() {
		gamePause = false;
		// Shifts the last shot time by the paused time, so pauses do not count toward the delay.
		// Example: shot at 10, paused from 12 to 20, next shot at 23 with a 5-second delay.
		trunksShotLastTime += Time.time - gamePauseTimer;
	}
}
