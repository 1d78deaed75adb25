using UnityEngine;

//attach on cameraControl.prefab/cameraRotation node
//script to rotate camera in main menu and google play screen
public class RotateCameraMenu : MonoBehaviour 
{
	//camera object 
	public GameObject cameraView;
	
	//different position of the cameraView in the menu, golemtable & google play screen
	public Transform startCamera;//golemtable position
	public Transform zoomPosCamera;//google play position screen, positive zoom
	public Transform zoomNegCamera;//main menu screen, negative zoom

	//enable camera zoom, set by the scene; used only in google screen ad challenges
	public bool enableZoom=false;

	//target transform the camera view moves to
	private Transform cameraTransTarget;

	//old UI: right-left, up-down
	float moveX=0;
	float moveY=0;
	
	/// <summary>
	/// Both values are overwritten in Awake from the screen proportions.
	/// </summary>
	float spinVelocityY=2.0f;//tangent of hypotenuse angle
	float spinVelocityX=2.0f;//perpendicular of hypotenuse angle
	
	Vector3 initialAngles;
	Vector3 curAngles;
	
	bool touchEnabled=true;
	bool touchOneBegan=false;
	bool touchTwoBegan=false;
	
	//position to check finger movement in X axis
	Vector3 positionOneTouch;
	Vector3 positionTowTouch;
	//finger distance position to zoom in/out
	float distanceTouchZoom;
	
	bool autoSpinEnable=true;
	
	//minimal touch zone in the screen throw the LordaTor.TouchAreaActive class
	TouchAreaActive touchAreaActive=new TouchAreaActive(340,0,680,600);
	
	//touch interpolation, used in the google play screen
	bool fullTouchAreaActive=false;
	
	public float cameraPositionCTRL=0;
	
	//----
	void Awake()
	{
		initialAngles=base.transform.eulerAngles;
		curAngles=Vector3.zero;

		//set a CTRL to the camera
		NotificationCentre.AddObserver(this, "MenuCameraDisableTilt");//disable tilt
		NotificationCentre.AddObserver(this, "MenuCameraEnableTilt");//enable tilt

		NotificationCentre.AddObserver(this, "MenuCameraDisableAutoSpin");//disable autospin
		NotificationCentre.AddObserver(this, "MenuCameraEnableAutoSpin");//enable autospin

		//set a camera Touch Event
		NotificationCentre.AddObserver(this, "MenuCameraFullTouchAreaActive");//full touch area for the google play screen
		NotificationCentre.AddObserver(this, "MenuCameraNormalTouchAreaActive");//normal touch are for the option screen
	
		//half height sensibility in touching
		spinVelocityY=GlobalVariables.GetHeightProporsion() * 0.5f; 
		//width sensibility in touching
		spinVelocityX=GlobalVariables.GetWidthProporsion();
		//create a new target transform from startCamera
		cameraTransTarget= (GameObject.Instantiate(startCamera) as Transform);
	}
	
	//----
	void  Update ()
	{
		//--
		if(Input.touches.Length > 0 && touchEnabled)
		{
			if(enableZoom && Input.touches.Length == 2)//only google play screen and challenges
			{
				// Two fingers both inside the area, or full-area mode, arm the pinch at once even
				// without a Began phase.
				if((touchAreaActive.GetAreaActive().Contains(Input.GetTouch(0).position) && touchAreaActive.GetAreaActive().Contains(Input.GetTouch(1).position)) || fullTouchAreaActive)
				{
					touchOneBegan=true;
					touchTwoBegan=true;
				}
				
				//--touch one began
				if(touchOneBegan)
				{
					//--
					if(Input.GetTouch(1).phase == TouchPhase.Began)
					{
						if(touchAreaActive.GetAreaActive().Contains(Input.GetTouch(1).position) || fullTouchAreaActive)
						{
							touchTwoBegan=true;
						}
					}
					//--
					else if(Input.GetTouch(1).phase == TouchPhase.Moved)
					{
						if(touchTwoBegan)
						{
							// Zoom changes by the change in finger spread since last frame; 200
							// pixels of spread moves it 1.0, the full range.
							cameraPositionCTRL += (Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position) - distanceTouchZoom)*0.005f;
							
							cameraPositionCTRL=Mathf.Clamp(cameraPositionCTRL, -1, 1);
							
							// Positive values blend toward zoomPosCamera and negative toward
							// zoomNegCamera, both starting from startCamera, so 0 is the neutral
							// pose.
							if(cameraPositionCTRL > 0)
							{
								cameraTransTarget.localPosition = Vector3.Lerp(startCamera.localPosition, zoomPosCamera.localPosition, cameraPositionCTRL);
								cameraTransTarget.localRotation = Quaternion.Lerp(startCamera.localRotation, zoomPosCamera.localRotation, cameraPositionCTRL);
							}
							else if(cameraPositionCTRL < 0)
							{
								cameraTransTarget.localPosition = Vector3.Lerp(startCamera.localPosition, zoomNegCamera.localPosition, -cameraPositionCTRL);
								cameraTransTarget.localRotation = Quaternion.Lerp(startCamera.localRotation, zoomNegCamera.localRotation, -cameraPositionCTRL);
							}
							else
							{
								cameraTransTarget.localPosition = startCamera.localPosition;
								cameraTransTarget.localRotation = startCamera.localRotation;
							}
						}
					}
					//--
					else if(Input.GetTouch(1).phase != TouchPhase.Stationary)
					{
						touchTwoBegan=false;
					}
				}
				//--touch one continue
				else
					AutoSpin();
				
				// Saved every two-finger frame so the next Moved frame sees only that frame's
				// spread change.
				distanceTouchZoom=Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
			}
			else if(Input.touches.Length == 1)
			{
				touchTwoBegan=false;
				
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					if(touchAreaActive.GetAreaActive().Contains(Input.GetTouch(0).position) || fullTouchAreaActive)
					{
						touchOneBegan=true;
					}
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					if(touchOneBegan)
					{
						// Vertical drag tilts pitch and horizontal drag turns yaw; pitch is
						// clamped to -30..35 degrees, yaw has no limit.
						moveX -= Input.GetTouch(0).deltaPosition.y * spinVelocityY;
						
						moveY += Input.GetTouch(0).deltaPosition.x * spinVelocityX;
						
						//limits up-down angles
						moveX=Mathf.Clamp(moveX, -30, 35);
					}
					else
						AutoSpin();
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Stationary)
				{
					if(!touchOneBegan)
						AutoSpin();
				}
				else
				{
					// Ended or Canceled releases the drag and lets the auto spin resume.
					touchOneBegan=false;
					
					AutoSpin();
				}
			}
			else
			{
				// Three or more fingers cancel both gestures.
				touchOneBegan=false;
				touchTwoBegan=false;
			}
		
		}//touch disabled
		else
		{
			touchOneBegan=false;
			
			//autospin when there its no touch
			AutoSpin();
		}
		//--
		
		//--
		curAngles.x=Mathf.Lerp(curAngles.x, moveX, Time.deltaTime*5);
		curAngles.y=Mathf.Lerp(curAngles.y, moveY, Time.deltaTime*5);
		
		//--
		base.transform.eulerAngles=initialAngles + curAngles;
		//---
		cameraView.transform.localPosition=Vector3.Lerp(cameraView.transform.localPosition, cameraTransTarget.localPosition, Time.deltaTime*5);//slow down zoom
		cameraView.transform.localRotation=Quaternion.Lerp(cameraView.transform.localRotation, cameraTransTarget.localRotation, Time.deltaTime*5);
		//--
	}
	
	//auto spin
	void  AutoSpin ()
	{
		if(autoSpinEnable)
		{
			// Adds 5 degrees of yaw per second.
			moveY += 5 * Time.deltaTime;
		}
	}
	
	
	// camera control
	//-------------------------
	public void  MenuCameraDisableTilt ()
	{
		touchEnabled=false;
	}
	//-------------------------
	public void  MenuCameraEnableTilt ()
	{
		touchEnabled=true;
	}
	//-------------------------
	public void  MenuCameraDisableAutoSpin ()
	{
		autoSpinEnable=false;
	}
	//-------------------------
	public void  MenuCameraEnableAutoSpin ()
	{
		autoSpinEnable=true;
	}
	//-------------------------
	public void  MenuCameraFullTouchAreaActive ()
	{
		fullTouchAreaActive=true;
	}
	//-------------------------
	public void  MenuCameraNormalTouchAreaActive ()
	{
		fullTouchAreaActive=false;
	}
}
