/*
 * Drives the right menu's vertical scroll. positionScroll holds the target position, and in every
 * state except Hidden, transform.position eases toward it each frame. menuState animates showing,
 * hiding, sliding off and sliding back in. Outside those animations, the first touch drags the
 * target, inertia continues the motion after release, and ScrollMenus pull indicators appear when
 * the drag runs past either end. Notifications toggle touch and request slides; finishing a
 * slide-in posts MenuRightEnableTouch to every listener.
 */
using UnityEngine;

public class TouchScrollControl : MonoBehaviour
{
	public GameObject topPullScrollGM;
	public GameObject bottomPullScrollGM;
	
	public GameObject menuRightPullScroll;
	
	public float heightMenu;
	
	public enum MenuStates { Hidden, Showing, Hiding, Showed, SlideOff, SlideIn, Slided };
	/// <summary>
	/// Not serialized, so each load starts at Hidden regardless of the inspector.
	/// </summary>
	[System.NonSerialized]
	public MenuStates menuState = MenuStates.Hidden;
	
	private Vector2 previousPosition = new Vector2( 0, 0 );
	private Vector2 currentPosition = new Vector2( 0, 0 );
	
	private Vector3 positionScroll = new Vector3( 1, 0, 1 );
	
	private bool touchBegan = false;
	
	private float maxVerticalScroll;
	
	private bool touchEnabled = false;
	
	//touch area active
	private TouchAreaActive touchAreaActive = new TouchAreaActive( 1020, 0.0f, 260, 800 );
	
	//scroll pull object
	private ScrollMenus scrollMenuRight;
	
	//inertia
	private bool enableInertia = false;
	/// <summary>
	/// Per-frame step added to positionScroll.y during inertia; a value of 0 also marks that the
	/// first inertia frame has not run yet.
	/// </summary>
	private float velocity = 0.0f;
	/// <summary>
	/// Despite the name, this holds a fifth of the starting velocity, the level below which inertia
	/// stops.
	/// </summary>
	private float velocityHalf = 0.0f;

	// NOTIFICATION CENTRE

	void Awake ()
	{
		NotificationCentre.AddObserver(this, NCNames.MenuRightEnableTouch);
		NotificationCentre.AddObserver(this, NCNames.MenuRightDisableTouch);
		NotificationCentre.AddObserver(this, NCNames.MenuRightSlideInMenu);
		NotificationCentre.AddObserver(this, NCNames.MenuRightSlideOffMenu);
		
		scrollMenuRight = new ScrollMenus( menuRightPullScroll, topPullScrollGM, bottomPullScrollGM );
	}
	
	void Start ()
	{
		// Simplifies to 1 + (heightMenu * proportion - Screen.height) / Screen.height; for
		// example, 1200 scaled on an 800-pixel screen gives 1.5. A menu shorter than the screen
		// gives a value below 1, which the next line raises to 1.
		maxVerticalScroll = 1.0f + 100.0f / Screen.height * (heightMenu * GlobalVariables.GetHeightProporsion() 
			- Screen.height) * 0.01f;
		
		//sure to have only scroll up	
		if ( maxVerticalScroll < 1.0f ) maxVerticalScroll = 1.0f;
		
		//just to be safe
		transform.position = new Vector3( 1, 0, 1 );
	}
	
	void StopInertia ()
	{
		velocity = 0.0f;
		enableInertia = false;
	}
	
	void Update ()
	{
		if ( menuState == MenuStates.Showing )
		{
			// Eases toward 1.01 rather than 1 because Lerp only approaches its target. The
			// overshoot lets y cross 0.995, after which it snaps to exactly 1 and touch is
			// enabled.
			positionScroll= Vector3.Lerp( positionScroll, new Vector3( 1, 1.01f, 1 ), Time.deltaTime * 8 );
			
			if ( positionScroll.y >= 0.995f )
			{
				menuState = MenuStates.Showed;
				
				positionScroll = new Vector3( 1, 1, 1 );
				
				touchEnabled = true;
			}
		}
			else if ( menuState == MenuStates.SlideOff )
		{
			//disable touch
			touchEnabled = false;
			
			//slide the menu
			menuRightPullScroll.transform.localPosition = Vector3.Lerp( menuRightPullScroll.transform.localPosition, 
				new Vector3( 0.5f, 0f, 0f ), Time.deltaTime * 0.4f );
			
			scrollMenuRight.PullScrollsVisible( false, false );
			
			// Lerping toward 0.5 ensures x passes this 0.35 threshold; the menu then rests in
			// Slided until a slide-in request arrives.
			if ( menuRightPullScroll.transform.localPosition.x >= 0.35f )
			{
				menuState = MenuStates.Slided;
			}
		}
			else if ( menuState == MenuStates.SlideIn )
		{
			//slide the menu
			menuRightPullScroll.transform.localPosition = Vector3.Lerp( menuRightPullScroll.transform.localPosition, 
				new Vector3( 0f, 0f, 0f ), Time.deltaTime * 3f );
			
			if ( menuRightPullScroll.transform.localPosition.x <= 0.001f )
			{
				// Posting the notification, rather than only setting touchEnabled, also re-enables
				// the right-menu buttons that observe it.
				NotificationCentre.PostNotification( this, NCNames.MenuRightEnableTouch );
				
				menuState = MenuStates.Showed;
				
				//avoid to have on middle position
				menuRightPullScroll.transform.localPosition = new Vector3( 0f, 0f, 0f );
				
				touchEnabled = true;
			}
		}
			else if ( menuState == MenuStates.Hiding )
		{
			// The target sits just below zero so the eased y actually reaches 0 or less, which the
			// block at the end of Update turns into Hidden.
			positionScroll= Vector3.Lerp( positionScroll, new Vector3( 1, -0.0001f, 1 ), Time.deltaTime * 6 );
			
			//disable touch
			touchEnabled = false;
			
			//disable scrolls
			scrollMenuRight.PullScrollsVisible( false, false );
		}
			else if ( Input.touches.Length > 0 && touchEnabled )
		{
			//get active area for touch
			Rect areaActive = touchAreaActive.GetAreaActive();
			
			//check if the touch is in the area
			if ( areaActive.Contains( Input.GetTouch(0).position ) )
			{
				//there is an touch so stop inertia
				StopInertia();
				
				//when touch begin
				if ( Input.GetTouch(0).phase == TouchPhase.Began )
				{
					touchBegan = true;
					
					//avoid to see pull while touch
					scrollMenuRight.PullScrollsVisible( false, false );
					
					positionScroll = transform.position;
				}
					else if ( Input.GetTouch(0).phase == TouchPhase.Moved && touchBegan )
				{
					currentPosition = Input.GetTouch(0).position;
					
					// Finger travel as a fraction of screen height; for example, 80 pixels up on
					// an 800-pixel screen moves the target by 0.1.
					float changedPosition = (currentPosition.y - previousPosition.y) / Screen.height;
					
					// Past either end the target is pinned and that end's indicator shows: the
					// bottom one above maxVerticalScroll, the top one below 1.
					if ( positionScroll.y + changedPosition > maxVerticalScroll )
					{
						positionScroll = new Vector3( 1, maxVerticalScroll, 0 );
						
						//show bottom scroll
						scrollMenuRight.PullScrollsVisible( false, true );
					}
						else if ( positionScroll.y + changedPosition < 1.0f )
					{
						positionScroll = new Vector3( 1, 1, 0 );
						
						//show top scroll
						scrollMenuRight.PullScrollsVisible( true, false );
					}
						else
					{
						positionScroll = new Vector3( 1, positionScroll.y + changedPosition, 0 );
						
						//avoid to have pull scroll visible in the middle
						scrollMenuRight.PullScrollsVisible( false, false );
					}
				}
					else if ( Input.GetTouch(0).phase == TouchPhase.Ended )
				{
					if ( touchBegan )
					{
						currentPosition = Input.GetTouch(0).position;
						
						float changedPosition = (currentPosition.y - previousPosition.y) / Screen.height;
						
						positionScroll = new Vector3( 1, 
							Mathf.Clamp( positionScroll.y + changedPosition, 1, maxVerticalScroll ), 0);
						
						// Inertia starts on the next frame with no touch, using the gap between
						// the target and the drawn position as its speed.
						enableInertia = true;
					}
					
					touchBegan = false;
					
					//hide scrolls
					scrollMenuRight.PullScrollsVisible( false, false );
				}
					else if ( Input.GetTouch(0).phase != TouchPhase.Stationary )
				{
					// Any other non-stationary phase, such as Canceled, ends the drag without
					// inertia.
					touchBegan = false;
					
					//hide scrolls
					scrollMenuRight.PullScrollsVisible( false, false );
				}
			}
				else 
			{
				touchBegan = false;
				
				//hide scrolls
				scrollMenuRight.PullScrollsVisible( false, false );
				
				StopInertia();
			}
			
			// Stored on every touch frame, even outside the area, so the next Moved delta never
			// spans a gap.
			previousPosition = Input.GetTouch(0).position;
		}
			else if ( topPullScrollGM.guiTexture.color.a + bottomPullScrollGM.guiTexture.color.a > 0.0f 
				&& menuState != MenuStates.Hidden && menuState != MenuStates.Slided )
		{
			// in case of the animation is finished use force to hide all the scroll up and down
			scrollMenuRight.PullScrollsVisible( false, false );
		}
		
		//inertia only if touch is enabled
		if ( Input.touches.Length == 0 && enableInertia && touchEnabled )
		{
			if ( velocity == 0.0f )
			{
				// On the first inertia frame, the speed is the remaining gap per second divided by
				// 100; for example, a 0.3 gap at 60 fps gives 0.18 per frame.
				velocity = ( positionScroll.y - transform.position.y ) / Time.deltaTime / 100;
				
				//stop inertia if velocity is under 0.01
				if ( Mathf.Abs(velocity) < 0.01f ) StopInertia();
				
				//inertia stops once it has slowed down to a fifth of this
				velocityHalf = velocity * 0.2f;
			}
				else
			{
				// Decays by a deltaTime fraction each frame; inertia stops once the speed falls
				// below a fifth of its start.
				velocity = Mathf.Lerp( velocity, 0.0f, Time.deltaTime );
				
				if ( Mathf.Abs(velocity) < Mathf.Abs(velocityHalf) ) StopInertia();
			}
			
			positionScroll = new Vector3( 1, Mathf.Clamp( positionScroll.y + velocity, 1, maxVerticalScroll ), 0);
			
			if ( positionScroll.y == 1.0f || positionScroll.y == maxVerticalScroll )
			{
				StopInertia();
			}
		}
		
		//if there is an effect change the position use it
		if ( menuState != MenuStates.Hidden ) 
		{
			transform.position = Vector3.Lerp( transform.position, positionScroll, Time.deltaTime * 10 );
			
			if ( positionScroll.y <= 0.0f ) 
			{
				menuState = MenuStates.Hidden;
				positionScroll = new Vector3( 1, 0, 1 );
			}
		}
	}
	
	// NOTIFICATIONS
	
	void MenuRightEnableTouch ()
	{
		// Ignored while Hidden or Hiding, so the notification cannot make a closed menu draggable.
		if ( menuState != MenuStates.Hidden && menuState != MenuStates.Hiding ) touchEnabled = true;
	}
	   
	void MenuRightDisableTouch ()
	{
		touchEnabled = false;
		touchBegan = false;
	}
	
	void MenuRightSlideOffMenu ()
	{
		touchBegan = false;
		
		// Slide requests act only from the matching resting state, so repeats during an animation
		// are ignored.
		if ( menuState == MenuStates.Showed ) menuState = MenuStates.SlideOff;
	}
	
	void MenuRightSlideInMenu ()
	{
		if ( menuState == MenuStates.Slided ) menuState = MenuStates.SlideIn;
	}
}
