/*
 * Runs one eye enemy's cycle of appearing and hiding near the player. OnEnable marks the eye
 * ready. When the animator reports it hidden through EyeIsHidden and the timer has run out, Update
 * places it ahead of the player and opens it. A shield hit closes it, awards 15 points, adds to
 * the kill count and sets a 3–6 s delay before respawn. HideTheEye makes the next expiry
 * deactivate the object instead of respawning it.
 */
using UnityEngine;

//attach on eyePositionMove Prefab
//controls the behaviour of the eye
public class EyePositionMove : MonoBehaviour 
{
	public Transform headPosition;

	SphereCollider whiteEyesLimit;
	Transform makuraTrans;

	bool hideEye;
	float myInitialDistance;

	public SphereCollider tongueVenom;

	Animator eyeAnim;

	bool readyToRespawn;
	float secondsToRespawn;

	PointsCounter pointsCounter;
	bool gamePause;

	//-----
	void Awake()
	{
		makuraTrans = GameObject.FindGameObjectWithTag("makuraPlayer").transform;
		whiteEyesLimit=GameObject.FindGameObjectWithTag("eyesCameraLimit").GetComponent<SphereCollider>();

		eyeAnim=this.GetComponent<Animator>();

		pointsCounter=GameObject.FindGameObjectWithTag("pointsCounter").GetComponent<PointsCounter>();

		NotificationCentre.AddObserver(this, "GamePause");
		NotificationCentre.AddObserver(this, "GamePlaying");
	
	}

	//-------
	void OnTriggerExit(Collider other)
	{
		// Leaving the camera trigger closes the eye and clears the timer, so it respawns as soon
		// as it is hidden.
		if(other.CompareTag("MainCamera"))
		{
			eyeAnim.SetBool("ShowUp",false);//close the eye fast
			secondsToRespawn=0;
		}
	}

	//-----
	void OnTriggerStay(Collider other)
	{

		if(other.CompareTag("eyesCameraLimit"))
		{
			eyeAnim.SetBool("ShowUp",false);//close the eye fast
			secondsToRespawn=0;
		}
		//--destroyed
		if(other.CompareTag("makuraShield") && eyeAnim.GetBool("ShowUp"))
		{
			eyeAnim.SetBool("ShowUp",false);//close the eye fast
			eyeAnim.SetBool("Attack",false);//dont extend the tongue

			// Respawn distance resets to just outside the limit sphere's radius.
			myInitialDistance=whiteEyesLimit.radius + 0.5f;

			//add a time 
			secondsToRespawn=Random.Range(3f, 6f);

			pointsCounter.AddPoints(15);
			//AUDIO DESTROIED
			this.audio.Play();
			
			//acumulated achievement
			PreviewLabs.PlayerPrefs.SetInt("eyesKilledEver", PreviewLabs.PlayerPrefs.GetInt("eyesKilledEver", 0)+1);
		}
	}

	//------
	public void  EyeIsHidden ()
	{
		if(!eyeAnim.GetBool("ShowUp"))
		{
			readyToRespawn=true;
		}
	}

	//--
	void Update () 
	{
		if(gamePause)
			return;

		headPosition.LookAt(makuraTrans.position);//the head pos with the position required

		if(readyToRespawn)
		{
			//--fade
			if(secondsToRespawn <= 0)
			{
				if(hideEye)
				{
					gameObject.SetActive(false);
					return;
				}
				else
				{
					// With a radius of 10, the eye spawns 10.5 units ahead of the player and up to
					// 4.5 units to either side.
					Vector3 targetPos= makuraTrans.position +  makuraTrans.right * Random.Range(-4.5f, 4.5f) +  makuraTrans.forward*myInitialDistance;
					// Height is forced to 0 regardless of the player's height.
					targetPos.y=0;
					this.transform.position=targetPos;
					this.transform.LookAt(makuraTrans.position, makuraTrans.up);
					eyeAnim.SetBool("ShowUp",true);

					readyToRespawn=false;
				}
			}
			// The timer runs only while waiting, and negative values still count as expired.
			secondsToRespawn-=Time.deltaTime;
		}
	}

	/// GAME CONTROLS
	//----
	public void  HideTheEye ()
	{
		eyeAnim.SetBool("ShowUp",false);

		hideEye = true;
		// With the timer at zero, deactivation happens as soon as the eye is hidden.
		secondsToRespawn=0;
	}

	//---
	void OnEnable ()
	{
		hideEye = false;

		myInitialDistance=whiteEyesLimit.radius + 0.5f;
		readyToRespawn=true;
		secondsToRespawn=0;
			
		this.tongueVenom.enabled=false;//disable collider in enable
	}

	//----
	void EnableVenom()
	{
		this.tongueVenom.enabled=true;
	}

	//---
	void DisableVenom()
	{
		this.tongueVenom.enabled=false;
	}
	
	//---
	void GamePause()
	{
		gamePause=true;
		eyeAnim.speed=0;
	}

	//---
	void GamePlaying()
	{
		gamePause=false;
		eyeAnim.speed=1;
	}
	//----
}
