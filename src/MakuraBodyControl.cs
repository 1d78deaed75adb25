/*
 * Applies short knockback pushes to the Rigidbody and freezes it and its Animator on pause.
 * GetPushedFrom sets a horizontal push direction and a 0.2 s timer. FixedUpdate then adds force
 * scaled by the remaining time, plus extra downward acceleration, until the timer runs out.
 * GamePause stores and zeroes the velocity, and GamePlaying restores it.
 */
using UnityEngine;

[RequireComponent (typeof (Animator))]

public class MakuraBodyControl : MonoBehaviour
{
	private Animator	makuraAnim;	
	
	private Vector3		getPushedVector = Vector3.zero;
	private float		getPushTime		= 0f;
	
	private Vector3		makuraPauseVelocity;
	private bool		gamePause;
	
	void Awake ()
	{
		makuraAnim = GetComponent<Animator>();
		
		NotificationCentre.AddObserver(this,"GamePause");
		NotificationCentre.AddObserver(this,"GamePlaying");
	}
	
	void FixedUpdate ()
	{
		if(gamePause)
			return;

		if(getPushTime > 0){
			// The force shrinks as the timer runs down: 50000 times 0.2 on the first step, falling
			// to nearly zero on the last.
			rigidbody.AddForce(getPushedVector * getPushTime);

			rigidbody.AddForce(Vector3.down * 100, ForceMode.Acceleration);

			getPushTime -= Time.deltaTime;
			if(getPushTime <= 0){ 
				getPushTime = 0;
			}
		}
	}
	
	public void GetPushedFrom (Vector3 positionFrom)
	{
		getPushTime = 0.2f;
		// Height is dropped from both points so the push is purely horizontal. If the two points
		// coincide, normalized gives zero and no push is applied.
		Vector3 currentPosMod = new Vector3(transform.position.x,0,transform.position.z);
		positionFrom = new Vector3(positionFrom.x,0,positionFrom.z);
		
		Vector3 pushVector = Vector3.zero;
		pushVector = (currentPosMod - positionFrom).normalized * 50000f;
		getPushedVector = pushVector;
	}
	
	public void GetPushedFrom (Vector3 positionFrom,float force)
	{
		getPushTime = 0.2f;
		Vector3 currentPosMod = new Vector3(transform.position.x,0,transform.position.z);
		positionFrom = new Vector3(positionFrom.x,0,positionFrom.z);
		
		Vector3 pushVector = Vector3.zero;
		pushVector = (currentPosMod - positionFrom).normalized * 50000f * force;
		getPushedVector = pushVector;
	}
	
	void GamePause ()
	{
		gamePause = true;
		makuraAnim.speed = 0;
		makuraPauseVelocity = rigidbody.velocity;
		rigidbody.velocity = Vector3.zero;
	}
	
	void GamePlaying ()
	{
		gamePause = false;
		makuraAnim.speed = 1;
		rigidbody.velocity = makuraPauseVelocity;
		makuraPauseVelocity = Vector3.zero;
	}

}
