using UnityEngine;

//summon goblin behaviour
public class GoblinRunForward : MonoBehaviour 
{
	Vector3 targetPosition;
	Quaternion targetRotation;
	
	Vector3 startPosition;
	Quaternion startRotation;

	float speedTurn=2;
	bool turnDirection;
	float lerpTimeTurn;
	
	Animator goblinAnim;

	public AudioClip bumpedSound;
	public AudioClip screamSound;

	public GameObject lampInHand;
	public GameObject lampGM;

	bool initialBoost;
	float timerBoost;

	ForestControls forestControl;
	//----
	void Awake()
	{
		goblinAnim=GetComponent<Animator>();
		forestControl=GameObject.FindGameObjectWithTag("GameController").GetComponent<ForestControls>();
	}

	//---- the movement begun
	void FixedUpdate () 
	{
		//---first boost speed when the goblin spawns
		if(initialBoost)
		{
			timerBoost+=Time.deltaTime;

			if(timerBoost > 4)//during 4 seconds
			{
				timerBoost=0;
				initialBoost=false;

				//normal speed
				goblinAnim.SetBool("Run",false);
				goblinAnim.speed=1;

				lampInHand.SetActive(true);//show the lamp again
			}
			else
			{
				if(goblinAnim.speed < 8)
				{
					goblinAnim.speed+=Time.deltaTime*2;
				}
			}
		}
		//---
		//--- TURN IN DIRECTION--------
		if(turnDirection)
		{
			this.transform.position=Vector3.Lerp(startPosition, targetPosition, lerpTimeTurn*speedTurn);
			this.transform.rotation=Quaternion.Lerp(startRotation, targetRotation, lerpTimeTurn*speedTurn);
			
			// Turn progress scales with animation speed, so a running goblin turns faster; it
			// takes 0.5 s at speed 1.
			lerpTimeTurn+=Time.deltaTime*goblinAnim.speed;
			
			if(lerpTimeTurn*speedTurn >= 1)
			{
				this.transform.position=targetPosition;
				this.transform.rotation=targetRotation;
				turnDirection=false;
				lerpTimeTurn=0;
			}
		}
		
	}

	//-------  out of the light was safe OK
	void OnTriggerExit( Collider other) 
	{
		// Leaving the light does not cancel the post-lamp boost.
		if(other.CompareTag("goblinRunTrigger") && !initialBoost)
		{
			goblinAnim.SetBool("Run",false);
			goblinAnim.speed=1;
		}
	}

	//-------  if it collides with the light, goblin runs 
	void  OnTriggerStay( Collider other) 
	{
		if(other.CompareTag("goblinRunTrigger"))
		{
			goblinAnim.SetBool("Run",true);
		}	
	}

	//------
	void OnTriggerEnter( Collider other )
	{
		//---got lamp
		if(other.CompareTag("makuraShield"))
		{
			goblinAnim.SetTrigger("Hit");
			this.audio.Stop();
			this.audio.clip=bumpedSound;
			this.audio.Play();

			goblinAnim.speed=1;
		}
		//---turn trigger
		if(other.CompareTag("goblinTurnTrigger"))
		{
			turnDirection=true;
			
			targetRotation=other.transform.rotation;

			// The goblin ends 1 unit ahead of the turn marker, facing its direction.
			targetPosition=other.transform.position + other.transform.forward * 1.0f;
			
			startPosition=this.transform.position;		
			startRotation=this.transform.rotation;
		}
	}

	//---accelerate animation
	public void  AccelerateSpeed ()
	{
		if(!initialBoost)
		{
			// Running speed is 1.9 plus 0.1 per difficulty level, capped at 2.3, and is left alone
			// during the boost.
			goblinAnim.speed=Mathf.Clamp((1.9f+ forestControl.GetGameDifficulty()*0.1f),1.9f,2.3f);
		}
	}

	//---scream audio
	public void ScreamAudio()
	{
		this.audio.clip=screamSound;
		this.audio.Play();
	}

	//----
	public void  LoseLamp ()
	{
		// A loose lamp is dropped only once; a second call drops nothing but still restarts the
		// boost.
		if(lampInHand.activeSelf)
		{
			Instantiate(lampGM, lampInHand.transform.position, lampInHand.transform.rotation);
		}

		lampInHand.SetActive(false);

		//----- luego de soltar la lampara un boost de velocidad por 4 segundos
		initialBoost=true;
		timerBoost=0;
	}
}
