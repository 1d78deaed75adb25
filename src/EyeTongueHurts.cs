/*
 * Hurts and pushes the player for each contact point with the player in every physics step of an
 * ongoing collision. Damage is 1 plus 0.5 per difficulty level, for example 2.5 at difficulty 3.
 * Pause notifications suspend this.
 */
using UnityEngine;

public class EyeTongueHurts : MonoBehaviour 
{
	MakuraHealth makuraHealth;
	MakuraBodyControl makuraBodyControl;

	bool gamePause;

	ForestControls forestControl;
	//-----
	void Awake()
	{
		GameObject makuraGM=GameObject.FindGameObjectWithTag("makuraPlayer");

		makuraHealth = makuraGM.GetComponent<MakuraHealth>();
		makuraBodyControl=makuraGM.GetComponent<MakuraBodyControl>();

		NotificationCentre.AddObserver(this, "GamePause");
		NotificationCentre.AddObserver(this, "GamePlaying");
		forestControl=GameObject.FindGameObjectWithTag("GameController").GetComponent<ForestControls>();
	}
	//--
	void  OnCollisionStay(Collision collisionInfo)
	{
		if(gamePause)
			return;

		foreach(ContactPoint contact in collisionInfo.contacts)
		{

			if(contact.otherCollider.CompareTag("makuraPlayer"))
			{
				// Damage applies per contact, so two contact points on the player in one step deal
				// double.
				makuraHealth.GetDamage(1 + forestControl.GetGameDifficulty()*0.5f, true);
				makuraBodyControl.GetPushedFrom(transform.position);
			}
		}
	}
	//----
	void GamePause()
	{
		gamePause=true;
	}
	//--
	void GamePlaying()
	{
		gamePause=false;
	}
}
