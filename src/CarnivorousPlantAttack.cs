/*
 * Drives a plant enemy's attack. When the player first enters the trigger, it sets the paired
 * CarnivorousPlantDamage's health and player damage from the game difficulty. While the player
 * stays inside, it starts the attack animation and turns the plant toward the player unless the
 * head is stuck. The public methods toggle the damage script's coreExposed flag and set the
 * animator speed. FallingSound awards coins and adds to persistent kill counts. GamePause stores
 * the animator speed so that GamePlaying can restore it.
 */
using UnityEngine;

public class CarnivorousPlantAttack : MonoBehaviour 
{
	public CarnivorousPlantDamage damageScript;
	public AudioSource fallingAudio;
	public Transform generationCoins;

	public Material bluePlantMaterial;
	public Renderer skinTexture;

	string attackType="Attack";

	bool headStuck;

	Animator plantAnim;

	bool rotateLookAt;
	Transform makuraTrans;

	bool setHealth;
	CoinsGenerator coinsGenerator;
	int pointsPlant;

	bool gamePaused;
	float animSpeedPause;

	bool isBluePlant;

	bool plantDead;

	ForestControls forestControl;
	//------
	void Awake()
	{
		plantAnim=GetComponent<Animator>();
		NotificationCentre.AddObserver(this, "GamePause");
		NotificationCentre.AddObserver(this, "GamePlaying");

		coinsGenerator=GameObject.FindGameObjectWithTag("coinsGenerator").GetComponent<CoinsGenerator>();
		forestControl=GameObject.FindGameObjectWithTag("GameController").GetComponent<ForestControls>();
	}

	//-----
	void Update()
	{
		if(gamePaused || plantDead)
			return;

		// makuraTrans is set in OnTriggerEnter, which runs before OnTriggerStay can set
		// rotateLookAt.
		if(rotateLookAt && !headStuck)
		{
			Quaternion lookValue=Quaternion.LookRotation(makuraTrans.position - this.transform.position);

			this.transform.rotation=Quaternion.Lerp(this.transform.rotation, lookValue, Time.deltaTime * 5);
		}

	}

	//----
	void  OnTriggerEnter(Collider collider)
	{
		if(collider.CompareTag("makuraPlayer") && !setHealth)
		{
			// At difficulty 2, health is 40 and player damage is 15; from difficulty 3 onward,
			// player damage stays capped at 20.
			damageScript.health = 10 + (forestControl.GetGameDifficulty()*15);
			damageScript.makuraDamage=Mathf.Clamp(5 + (forestControl.GetGameDifficulty()*5),0, 20);

			// The starting health becomes the plant's point value, which FallingSound scales.
			pointsPlant=Mathf.FloorToInt(damageScript.health);

			makuraTrans=collider.transform;
			setHealth=true;//only once
		}
	}

	//-----
	void OnTriggerStay(Collider collider)
	{
		if(collider.CompareTag("makuraPlayer"))
		{
			// An attack starts only while the plant has health, and the bool stays set until the
			// player leaves.
			if(!plantAnim.GetBool(attackType) && damageScript.health > 0)
			{
				plantAnim.SetBool(attackType,true);
				rotateLookAt=true;
			}
		}
	}

	//----
	void OnTriggerExit(Collider collider)
	{
		if(collider.CompareTag("makuraPlayer"))
		{
			plantAnim.SetBool(attackType,false);
			rotateLookAt=false;
		}
	}

	public void SetBluePlant()
	{
		// A blue plant gets a wider trigger and uses the FastAttack animator bool.
		this.GetComponent<SphereCollider>().radius = 2;
		isBluePlant=true;
		skinTexture.material=bluePlantMaterial;
		attackType="FastAttack";
	}

	//---
	public void DontRotate()
	{
		headStuck=true;
	}

	public void CoreCovered()
	{
		damageScript.coreExposed=false;
	}
	
	//---
	public void CanRotate()
	{
		headStuck=false;
		damageScript.coreExposed=false;
	}
	
	//---
	public void CoreExposed()
	{
		damageScript.coreExposed=true;

		// Above difficulty 2, the exposed phase plays at 1.5 speed until IdleEvent sets it back to
		// 1.
		if(forestControl.GetGameDifficulty()>2)
		{
			plantAnim.speed=1.5f;
		}
	}

	//--
	public void PlayScream()
	{
		this.audio.Stop();
		this.audio.Play();
	}

	//---
	public void FallingSound()
	{
		plantDead=true;
		fallingAudio.Play();

		// For example, 40 points at difficulty 2 gives 40 × 3 = 120.
		coinsGenerator.GetCoins(generationCoins, (pointsPlant*(1 + forestControl.GetGameDifficulty())), false);

		//acumulated achievement
		if(isBluePlant)
		{
			PreviewLabs.PlayerPrefs.SetInt("carnPlantsBlueKilledEver", PreviewLabs.PlayerPrefs.GetInt("carnPlantsBlueKilledEver")+1);
		}
		else
		{
			PreviewLabs.PlayerPrefs.SetInt("carnPlantsRedKilledEver", PreviewLabs.PlayerPrefs.GetInt("carnPlantsRedKilledEver")+1);
		}
	}
	
	//---
	public void IdleEvent()
	{
		plantAnim.speed=1;
	}

	void GamePause()
	{
		// The stored speed lets GamePlaying restore 1, 1.5 or 2, whichever was running.
		animSpeedPause=plantAnim.speed;
		plantAnim.speed=0;
		gamePaused=true;
	}

	void GamePlaying()
	{
		plantAnim.speed=animSpeedPause;
		gamePaused=false;
	}
}
