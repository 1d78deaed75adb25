/*
 * Applies hits between a plant and the player. While the plant is alive, the player touching this
 * trigger takes makuraDamage and is pushed away. The player's shield touching it while coreExposed
 * subtracts the saved blast damage. When health reaches zero, it triggers Die, makes the collider
 * solid and runs DestroyPlant, which waits two seconds, sinks the plant and destroys it.
 * CarnivorousPlantAttack writes health, makuraDamage and coreExposed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class CarnivorousPlantDamage : MonoBehaviour 
{
	public GameObject plantGM;

	public Material bluePlantMaterial;
	public Renderer skinTexture;

	[NonSerialized]
	public float health=10;

	[NonSerialized]
	public float makuraDamage=5;
	
	[NonSerialized]
	public bool coreExposed;

	Animator plantAnim;

	MakuraHealth makuraHealth;
	MakuraBodyControl makuraBodyControl;

	[NonSerialized]
	public int numPlantsRedKilled;//acumulated achievement
	[NonSerialized]
	public int numPlantsBlueKilled;//acumulated achievement

	bool isDestroingPlant;
	ForestControls forestControl;

	//-----
	void Awake () 
	{
		// In the menu scene, Awake returns before looking up the player and controller.
		if(Application.loadedLevelName == "menu")
			return;

		GameObject makuraGM=GameObject.FindGameObjectWithTag("makuraPlayer");
		
		makuraHealth = makuraGM.GetComponent<MakuraHealth>();
		makuraBodyControl=makuraGM.GetComponent<MakuraBodyControl>();
		
		plantAnim=plantGM.GetComponent<Animator>();
		forestControl=GameObject.FindGameObjectWithTag("GameController").GetComponent<ForestControls>();
	}

	//------
	void  OnTriggerEnter( Collider collider)
	{

		if(collider.CompareTag("makuraPlayer"))
		{
			if(health > 0)
			{
				// No damage is dealt while the GetHurt parameter reads true.
				if(plantAnim.GetBool("GetHurt") == false)
				{
					makuraHealth.GetDamage(makuraDamage, true);

					if(forestControl.GetGameDifficulty()>2)
					{
						makuraBodyControl.GetPushedFrom(transform.position,0.3f);//with modified drag
					}
					else
						makuraBodyControl.GetPushedFrom(transform.position);
				}
			}
		}

		if(collider.CompareTag("makuraShield") && coreExposed)
		{
			// With 40 health and the default 15 blast damage, the plant needs three exposed hits:
			// 25, then 10, then -5.
			health -= PreviewLabs.PlayerPrefs.GetFloat("blastDamage", 15);
			
			if(health <= 0)
			{
				plantAnim.SetTrigger("Die");
				plantAnim.speed=1;
				coreExposed=false;
				// Once the collider is solid, it raises no more trigger enters during death.
				gameObject.collider.isTrigger=false;
				StartCoroutine(DestroyPlant());
			}
			else
			{
				plantAnim.SetTrigger("GetHurt");

				if(forestControl.GetGameDifficulty()>2)
				{
					plantAnim.speed=2;//fast animation when higer difficulty
				}
				else
					plantAnim.speed=1;

				// Clearing the flag means each exposure allows only one hit.
				coreExposed=false;
			}
		}
	}

	//----- DESTROY PLANT ANIMATION
	IEnumerator DestroyPlant()
	{
		isDestroingPlant=true;

		yield return new WaitForSeconds(2);

		Vector3 targetPosition=new Vector3(plantGM.transform.position.x, plantGM.transform.position.y-1.2f, plantGM.transform.position.z);

		// Loop stops once the plant has sunk 1 of the 1.2 units, whatever height it stands at.
		while(plantGM.transform.position.y > targetPosition.y + 0.2f)
		{
			// Each step covers 5% of the remaining distance every 0.05 s.
			plantGM.transform.position=Vector3.Lerp(plantGM.transform.position, targetPosition, 0.05f);
			yield return new WaitForSeconds(0.05f);
		}

		Destroy(plantGM);
	}

	//---
	void OnDisable()
	{
		//destroy in case of not dying in that set area
		if(isDestroingPlant)
			Destroy(plantGM);//save memory
	}
}
