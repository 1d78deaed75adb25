/*
 * Left-menu counterpart of the right-menu scroller, without inertia or show and hide states. The
 * first touch inside its area drags transform.position directly between y 1 and maxVerticalScroll,
 * with ScrollMenus pull indicators at the ends. Slide notifications move the menu along local x
 * toward -0.5 or back to 0, with touch disabled meanwhile. Arriving back posts
 * MenuLeftEnableTouch, which this object also observes, to restore touch.
 */
using UnityEngine;

public class TouchScrollControlMenuLeft : MonoBehaviour
{
	public GameObject topPullScrollGM;
	public GameObject bottomPullScrollGM;
	
	public GameObject menuLeftScroll;
	
	public float heightMenu;
	
	public enum MenuSlideStates { None, SlideOff, SlideIn };
	/// <summary>
	/// Not serialized, so each load starts with no slide.
	/// </summary>
	[System.NonSerialized]
	public MenuSlideStates menuSlideState = MenuSlideStates.None;
	
	private Vector2 previousPosition = new Vector2( 0, 0 );
	private Vector2 currentPosition = new Vector2( 0, 0 );
	
	private bool touchBegan = false;
	
	private float maxVerticalScroll;
	
	/// <summary>
	/// Starts true, so dragging works before any notification arrives.
	/// </summary>
	private bool touchEnabled = true;
	
	//touch area
	private TouchAreaActive touchAreaActive = new TouchAreaActive( 0, 0.0f, 340, 800 );
	
	//scroll pull object
	private ScrollMenus scrollMenuLeft;

	void Awake ()
	{
		NotificationCentre.AddObserver(this, NCNames.MenuLeftEnableTouch);
		NotificationCentre.AddObserver(this, NCNames.MenuLeftDisableTouch);
		NotificationCentre.AddObserver(this, NCNames.MenuLeftSlideInMenu);
		NotificationCentre.AddObserver(this, NCNames.MenuLeftSlideOffMenu);
	}
	
	void Start ()
	{
		// Same formula as the right menu, raised to at least 1; for example, 1000 scaled on an
		// 800-pixel screen gives 1.25.
		maxVerticalScroll = 1.0f + 100.0f / Screen.height * (heightMenu * GlobalVariables.GetHeightProporsion() 
			- Screen.height) * 0.01f;
		
		//sure to have only scroll up	
		if ( maxVerticalScroll < 1.0f ) maxVerticalScroll = 1.0f;
		
		scrollMenuLeft = new ScrollMenus( menuLeftScroll, topPullScrollGM, bottomPullScrollGM );
	}
	
	void Update ()
	{	
		// The slide block and the touch block below both run each frame; setting touchEnabled to
		// false here keeps a drag from moving the menu mid-slide.
		if ( menuSlideState == MenuSlideStates.SlideOff )
		{
			//disable touch
			touchEnabled = false;
			
			//slide the menu
			transform.localPosition = Vector3.Lerp( transform.localPosition, 
				new Vector3( -0.5f, transform.localPosition.y, 0f), Time.deltaTime * 0.4f );
			
			// Passing -0.35 ends the slide but leaves touch disabled until a MenuLeftEnableTouch
			// notification arrives.
			if ( transform.localPosition.x <= -0.35f )
			{
				menuSlideState = MenuSlideStates.None;
			}
		}
			else if ( menuSlideState == MenuSlideStates.SlideIn )
		{
			//disable touch
			touchEnabled = false;
			
			//slide the menu
			transform.localPosition = Vector3.Lerp( transform.localPosition, 
				new Vector3( 0f, transform.localPosition.y, 0f ), Time.deltaTime * 3f );
			
			// Snaps to exactly 0 once within 0.001 of it, since Lerp alone never lands on the
			// target.
			if ( transform.localPosition.x >= -0.001f )
			{
				NotificationCentre.PostNotification( this, NCNames.MenuLeftEnableTouch );
				
				menuSlideState = MenuSlideStates.None;
				
				//avoid to have on middle position
				transform.localPosition = new Vector3( 0f, transform.localPosition.y, 0f );
			}
		}	
	
		if ( Input.touches.Length > 0 && touchEnabled )
		{
			//get active area for touch
			Rect areaActive = touchAreaActive.GetAreaActive();
			
			//check if the touch is in the area
			if ( areaActive.Contains( Input.GetTouch(0).position ) )
			{	
				if ( Input.GetTouch(0).phase == TouchPhase.Began )
				{
					//avoid to see pull while touch
					scrollMenuLeft.PullScrollsVisible( false, false );
					
					touchBegan = true;
				}
					else if ( Input.GetTouch(0).phase == TouchPhase.Moved && touchBegan )
				{
					currentPosition = Input.GetTouch(0).position;
					
					// Vertical finger travel as a fraction of screen height; a positive value
					// moves the menu up toward maxVerticalScroll.
					float changedPosition = (currentPosition.y - previousPosition.y) / Screen.height;
					
					// Overrunning an end pins the position and shows that end's indicator; inside
					// the range both indicators stay hidden.
					if ( transform.position.y + changedPosition > maxVerticalScroll )
					{
						transform.position = new Vector3( 0, maxVerticalScroll, 0 );
						
						//show bottom scroll
						scrollMenuLeft.PullScrollsVisible( false, true );
					}
						else if ( transform.position.y + changedPosition < 1.0f )
					{
						transform.position = new Vector3( 0, 1, 0 );
						
						//show top scroll
						scrollMenuLeft.PullScrollsVisible( true, false );
					}
						else
					{
						transform.position = new Vector3( 0, transform.position.y + changedPosition, 0 );
						
						//avoid to have pull scroll visible in the middle
						scrollMenuLeft.PullScrollsVisible( false, false );
					}
				}
					else if ( Input.GetTouch(0).phase == TouchPhase.Ended )
				{
					//hide scrolls
					scrollMenuLeft.PullScrollsVisible( false, false );
					
					touchBegan = false;
				}
					else if ( Input.GetTouch(0).phase != TouchPhase.Stationary )
				{
					//hide scrolls
					scrollMenuLeft.PullScrollsVisible( false, false );
					
					touchBegan = false;
				}
			}
				else 
			{
				//hide scrolls
				scrollMenuLeft.PullScrollsVisible( false, false );
				
				touchBegan = false;
			}
			
			// Kept on every touch frame so the next Moved delta is measured from the last sample.
			previousPosition = Input.GetTouch(0).position;
		}
			else if ( topPullScrollGM.guiTexture.color.a + bottomPullScrollGM.guiTexture.color.a > 0.0f )
		{
			// in case of the animation is finished use force to hide all the scroll up and down
			scrollMenuLeft.PullScrollsVisible( false, false );
			
			// With no touch, leftover indicators are hidden and any half-started drag is dropped.
			touchBegan = false;
		}
	}
	
	// NOTIFICATIONS
	
	void MenuLeftEnableTouch ()
	{
		touchEnabled = true;
	}
	   
	void MenuLeftDisableTouch ()
	{
		touchEnabled = false;
	}
	
	void MenuLeftSlideInMenu ()
	{
		menuSlideState = MenuSlideStates.SlideIn;
	}
	
	void MenuLeftSlideOffMenu ()
	{
		menuSlideState = MenuSlideStates.SlideOff;
	}
}
