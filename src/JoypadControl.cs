/*
 * On-screen touch joystick that steers the player. Each frame Update takes the first touch inside
 * the touch area and clamps its offset from the pad centre to the pad radius, then moves the knob
 * there. That offset becomes an animator Speed from 0 to 1, a camera-relative facing and the
 * walking sound's volume and pitch. In free mode the pad appears where the touch lands and hides
 * on release. In fixed mode it stays at its scene position.
 */
using UnityEngine;

public class JoyPadControl : MonoBehaviour {
	public GUITexture joystickTexture;
	public GUITexture webPad;		//used for iPhone Web Mode

	public CameraControl cameraControl;

	private bool freeJoypad;

	private bool enableSoundWalking = true;
	private bool touchEnabled = true;
	
	private TouchAreaActive touchJoystickArea = new TouchAreaActive(0,0,500,550);
	
	private float volumeMax;
	
	private Transform cameraPivot;
	private Animator makuraAnim;
	private Transform makuraTrans;
	
	private float offsetPad;
	private float offsetJoystick;
	private float padWidthPrec;
	private float minOffsetJoystickX;
	private float minOffsetJoystickY;
	
	private float maxPositionPadX;
	private float maxPositionPadY;
	
	private float startPositionPadX;
	private float startPositionPadY;
	
	private float angleDirection;
	private float timeAngleDirection;
	
	private void Awake(){
		NotificationCentre.AddObserver(this,"GamePlaying");
		NotificationCentre.AddObserver(this,"GamePause");
		NotificationCentre.AddObserver(this,"PlayerDie");

		NotificationCentre.AddObserver(this,"ResetSFXVolume");
		

		// Called here so volumeMax and the walking-sound flag are ready before the first Update.
		ResetSFXVolume();
		
		GameObject makura = GameObject.FindGameObjectWithTag("makuraPlayer");
		
		makuraAnim = makura.GetComponent<Animator>();
		makuraTrans = makura.GetComponent<Transform>();

		cameraPivot = GameObject.FindGameObjectWithTag("cameraPivot").GetComponent<Transform>();
		
		freeJoypad = PreviewLabs.PlayerPrefs.GetBool("freeJoypad",false);
	}
	
	// Use this for initialization
	private void Start () {
		// offsetPad is the pad radius in pixels, and it does two jobs. It caps how far the knob
		// moves, and through padWidthPrec it maps distance to speed. With a 200 px pad the radius
		// is 100, so a 50 px drag gives speed 0.5.
		offsetPad = guiTexture.pixelInset.width*0.5f;
		offsetJoystick = joystickTexture.pixelInset.width*0.5f;
			
		maxPositionPadX = touchJoystickArea.GetAreaActive().width-guiTexture.pixelInset.width;
		maxPositionPadY = touchJoystickArea.GetAreaActive().height-guiTexture.pixelInset.height;
		
		padWidthPrec = 1f/offsetPad;

		startPositionPadX = guiTexture.pixelInset.x;
		startPositionPadY = guiTexture.pixelInset.y;

		if(!freeJoypad)
			SetFixedPad();

	}
	
	private void SetFixedPad(){
		webPad.pixelInset = guiTexture.pixelInset;
		
		guiTexture.enabled = true;
		webPad.enabled = joystickTexture.enabled = false;

		// Pad corner minus the knob radius: adding the pad radius and the clamped direction later
		// centres the knob on the clamped touch point.
		minOffsetJoystickX = guiTexture.pixelInset.x-offsetJoystick;
		minOffsetJoystickY = guiTexture.pixelInset.y-offsetJoystick;
	}
	
	// Update is called once per frame
	private void Update () {
		if(touchEnabled){
			
			Touch myTouch = new Touch();

			bool joyTouching = false;
			
			//get the touch location in touch area 
			foreach (Touch touch in Input.touches){
				if(touchJoystickArea.GetAreaActive().Contains(touch.position)){
					joyTouching = true;
					myTouch = touch;					
					break;			
				}			
			}

			if(joyTouching){
				
				// webPad.enabled marks an active drag, so this block runs only when a touch
				// begins.
				if(!webPad.enabled){	//enabled only once when touching
						
					webPad.enabled = joystickTexture.enabled = true;		//enable web and joystick joysticks

					if(freeJoypad){
						
						guiTexture.enabled = true;		//enable the reference pad
							
						//first touch, put the pads in the first touch position
						webPad.pixelInset = 
							new Rect(Mathf.Clamp(myTouch.position.x-offsetPad,0, maxPositionPadX),
							         Mathf.Clamp(myTouch.position.y-offsetPad,0, maxPositionPadY),
							         guiTexture.pixelInset.width,
							         guiTexture.pixelInset.height
							 );
						
						// The reference pad follows webPad, so direction is measured from where
						// the finger landed, kept inside the area.
						guiTexture.pixelInset = webPad.pixelInset;
	
						minOffsetJoystickX = guiTexture.pixelInset.x-offsetJoystick;
						minOffsetJoystickY = guiTexture.pixelInset.y-offsetJoystick;
					}
					
												
					//enables the walking sound				
					if(enableSoundWalking && !audio.isPlaying) audio.Play();
					
				}
					
					
				// Joystick is clamped to the width of pad
				Vector2 touchDirection = Vector2.ClampMagnitude(
					new Vector2(((myTouch.position.x)-guiTexture.pixelInset.x-offsetPad),
				           		((myTouch.position.y)-guiTexture.pixelInset.y-offsetPad))
				           ,offsetPad);   
					
				//drag the joystick			
				joystickTexture.pixelInset = 
					new Rect(touchDirection.x+minOffsetJoystickX+offsetPad,
				         	touchDirection.y+minOffsetJoystickY+offsetPad,
				         	joystickTexture.pixelInset.width,
				         	joystickTexture.pixelInset.height);
				
				//value from 0 to 1
				float makuraSpeed = touchDirection.magnitude*padWidthPrec;
				
				makuraAnim.SetFloat("Speed",makuraSpeed);

				
				//timer to return cameraRotation
				if(!cameraControl.pilotingCamera){
					
					// The camera is reset only after the heading has stayed within 8 degrees of
					// the previous frame's heading for over a second while it is not piloted; any
					// larger turn restarts the timer.
					if(Mathf.Abs(Mathf.DeltaAngle(angleDirection,makuraTrans.eulerAngles.y))<8){
						timeAngleDirection += Time.deltaTime;
					}else{
						timeAngleDirection = 0;
					}
						
					if(timeAngleDirection>1){
						cameraControl.ResetCameraSlowly();
					}
					
				}else{
					timeAngleDirection = 0;
				}
					
				angleDirection = makuraTrans.eulerAngles.y;

				//move and rotate makura with vectors
				Vector3 moveDirection = new Vector3(touchDirection.x,0,touchDirection.y);				
				
				if(moveDirection!=Vector3.zero){
					// The target combines the touch direction with only the y and w components of
					// the camera pivot's local rotation. The lerp rate grows with speed, so light
					// pushes turn slowly.
					Quaternion newRot = Quaternion.LookRotation(moveDirection, Vector3.up);
					
					//move and rotate with camera direction mashed
					makuraTrans.rotation = Quaternion.Lerp(makuraTrans.rotation, 
					   newRot*new Quaternion(0,cameraPivot.localRotation.y,0,cameraPivot.localRotation.w), Time.deltaTime*10*makuraSpeed);
				}
				
				
				if(enableSoundWalking){
					// With sfxVolume 0.8 at half speed, volume is 0.4 and pitch 1.8.
					audio.volume = makuraSpeed*volumeMax;
					audio.pitch = 1+makuraSpeed*2*volumeMax;
				}

			} else if(freeJoypad && guiTexture.enabled){
					// On release, free mode hides all three textures, while fixed mode keeps the
					// reference pad visible and hides only the knob and web pad.
					webPad.enabled = joystickTexture.enabled = guiTexture.enabled = false;	//disable web joypad joystick, pads (desktop, web and device)
					StopMakuraMotion();								//stop the Makura sound, motion and direction

			}else if(!freeJoypad && webPad.enabled){
					joystickTexture.enabled = webPad.enabled = false;		//disable web joypad joystick, pads (desktop, web and device)
					StopMakuraMotion();								//stop the Makura sound, motion and direction
			}
		}
	}
	
	private void StopMakuraMotion(){
		timeAngleDirection = 0;
		makuraAnim.SetFloat("Speed",0);
		audio.Stop();		
	}
	
	public void GamePause(){
		touchEnabled = false;
		audio.Stop();
	}

	public void GamePlaying(){
		touchEnabled = true;			
		// The free-joypad setting is reread on resume so a change made while paused applies, and
		// fixed mode returns the pad to its saved scene position.
		freeJoypad = PreviewLabs.PlayerPrefs.GetBool("freeJoypad",false);
		if(!freeJoypad){
			
			guiTexture.pixelInset = new Rect(
				startPositionPadX,
				startPositionPadY,
				guiTexture.pixelInset.width,
				guiTexture.pixelInset.height);
			
			StopMakuraMotion();
			SetFixedPad();
		}
	}
	
	public void PlayerDie(){
		touchEnabled = false;
		joystickTexture.enabled = webPad.enabled = false;
		StopMakuraMotion();
	}
	
	public void ResetSFXVolume(){
		volumeMax = PreviewLabs.PlayerPrefs.GetFloat("sfxVolume",1);
		
		if(volumeMax==0){
			enableSoundWalking=false;
		}else{
			enableSoundWalking=true;
		}
		
	}
}
