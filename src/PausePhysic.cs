/*
 * Freezes this Rigidbody on GamePause by saving its linear and angular velocity and making it
 * kinematic. GamePlaying then restores dynamics and the saved velocities so motion resumes.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]
public class PausePhysic : MonoBehaviour 
{
	private Vector3 velocity;
	private Vector3 angularVelocity;
	
	void Awake () 
	{
		NotificationCentre.AddObserver(this, "GamePause");
		NotificationCentre.AddObserver(this, "GamePlaying");
	}
	
	void GamePause () 
	{
		velocity = rigidbody.velocity;
		angularVelocity = rigidbody.angularVelocity;
		rigidbody.isKinematic = true;
	}
	
	void GamePlaying () 
	{
		rigidbody.isKinematic = false;
		rigidbody.velocity = velocity;
		rigidbody.angularVelocity = angularVelocity;
	}
}
