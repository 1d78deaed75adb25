using UnityEngine;

[RequireComponent (typeof (Animator))]

public class MakuraHealth : MonoBehaviour
{
	private Animator	makuraAnim;
	
	private float		health		= 100f;
	private bool		isDead;
	
	void Awake ()
	{
		makuraAnim = GetComponent<Animator>();
	}
	
	/// <summary>
	/// A hit from a creature or trunk shows the hurt reaction; the fatal fall does not. At 0 the
	/// player dies once and the round's results show.
	/// </summary>
	public void GetDamage (float damage, bool hurtReaction)
	{
		if(isDead)
			return;
		
		health = Mathf.Clamp(health - damage, 0, 100);
		if(hurtReaction)
			makuraAnim.SetTrigger("GetHurt");
		
		if(health <= 0){
			isDead = true;
			NotificationCentre.PostNotification(this, "PlayerDie");
			NotificationCentre.PostNotification(this, "GameDashBoard");
		}
	}
	
	public void GetHealth (float amount)
	{
		if(isDead)
			return;
		
		health = Mathf.Clamp(health + amount, 0, 100);
	}
}
