/*
 * Turns horizontal touch drags on this object's GUI texture into a yaw offset for the camera
 * pivot, eases the pivot toward that offset every frame, and keeps the pivot at the player's
 * position, pulled back along its forward axis as the pivot's heading drifts from the player's.
 * The target yaw in horizzontal is the shared state: drags, short taps and ResetCameraSlowly all
 * add to it. GamePause and GamePlaying, received from NotificationCentre, switch touch handling
 * off and on.
 */
using UnityEngine;
using System;

public class CameraControl : MonoBehaviour 
{	
	[NonSerialized]
	public bool  pilotingCamera;
	
	private bool  touchActive = true;
	private Transform  cameraPivot;
	private Vector3  initialCameraAngles;
	private Vector3  curPivotAngles;//currentsens
	private float touchCameraSensibility = 2.0f;
	private float deadTimeTouch;
	/// <summary>
	/// Target yaw offset in degrees, added to and never wrapped; curPivotAngles.y eases toward it.
	/// </summary>
	private float horizzontal;
	private Transform makuraTrans;
	//----
	void Awake () 
	{
	
		NotificationCentre.AddObserver(this, "GamePlaying");
		NotificationCentre.AddObserver(this, "GamePause");
		
		makuraTrans = GameObject.FindGameObjectWithTag("makuraPlayer").GetComponent<Transform>();
		cameraPivot = GameObject.FindGameObjectWithTag("cameraPivot").GetComponent<Transform>();
		initialCameraAngles=cameraPivot.localEulerAngles;
		curPivotAngles=Vector3.zero;
		//---
	}
	//----
	void Update () 
	{	
		if(!touchActive)
			return;
		
		foreach(Touch touch in Input.touches)
		{
			
			if(this.guiTexture.HitTest(touch.position))
			{
				
				if(touch.phase == TouchPhase.Began)
				{
					deadTimeTouch = Time.time;
					pilotingCamera = true;
				}
				else if(touch.phase == TouchPhase.Moved)
				{
					horizzontal += touch.deltaPosition.x * touchCameraSensibility;
				}
				else if(touch.phase == TouchPhase.Ended)
				{
					pilotingCamera = false;
					
					// A touch shorter than 0.2 s is a tap, which adds the signed gap from the
					// pivot's yaw to the player's yaw; for example, a pivot at 350° and a player
					// at 10° adds 20.
					if(Time.time - deadTimeTouch < 0.2f)
					{
						horizzontal += Mathf.DeltaAngle(cameraPivot.eulerAngles.y, makuraTrans.eulerAngles.y);
					}
				}
				// Only the first touch that hits the texture is handled each frame.
				break;
			}
		}


		curPivotAngles.y = Mathf.Lerp(curPivotAngles.y, horizzontal, Time.deltaTime*10);
		// Pitch target grows with the heading gap, so a 40° gap gives a target of 2°.
		curPivotAngles.x=Mathf.Lerp(curPivotAngles.x, Mathf.Abs(Mathf.DeltaAngle(makuraTrans.eulerAngles.y,cameraPivot.eulerAngles.y)) * 0.05f, Time.deltaTime*10);
		
		//------move camera pivot X axle
		cameraPivot.localEulerAngles = initialCameraAngles +  curPivotAngles;
		// A 2° pitch places the pivot 0.2 units back from the player along the pivot's forward
		// axis.
		cameraPivot.position = makuraTrans.position - cameraPivot.forward*curPivotAngles.x*0.1f;
	}	
	//---
	public void  ResetCameraSlowly ()
	{
		float difAng = Mathf.DeltaAngle(horizzontal, makuraTrans.eulerAngles.y);
		
		if(difAng > 20)
		{
			horizzontal += 0.4f;
		}
		else if(difAng < -20)
		{
			horizzontal -= 0.4f;
		}
	}
	//---
	void GamePause ()
	{
		touchActive = false;
	}
	//---
	void GamePlaying ()
	{
		touchActive = true;
	}
}
