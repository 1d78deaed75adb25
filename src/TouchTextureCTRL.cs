using UnityEngine;

/// <summary>
/// Touch button base for GUITextures: press, drag tolerance, click and optional on/off texture
/// swap, reported to sibling scripts by messages.
/// </summary>
[RequireComponent(typeof (GUITexture))]
public class TouchTextureCTRL : MonoBehaviour 
{
	//if it should swap texture on off - on stats-off.png -> stats-on.png
	
	//!! Variable in Inspector
	public string subFolderTexture = string.Empty;
	
	//!! Variable in Inspector
	public enum DeadSpaceType { Vertical, Horizzontal, Both, FullTexture };
	public DeadSpaceType deadSpaceType = DeadSpaceType.Both;
	
	private bool touchBegan = false;
	
	private Vector2 startPosition;
	private Vector2 currentPosition;
	
	/// <summary>
	/// FullTexture gets no dead space; the drag cancel only covers the other three types.
	/// </summary>
	private float deadSpaceTouch; //5% of the true size
	
	[System.NonSerialized]
	public bool clickEnabled = true;

	void Start()
	{
		switch( deadSpaceType )
		{
		case DeadSpaceType.Vertical:
			deadSpaceTouch = guiTexture.pixelInset.height * 0.05f;
			break;
		case DeadSpaceType.Horizzontal:
			deadSpaceTouch = guiTexture.pixelInset.width * 0.05f;
			break;
		case DeadSpaceType.Both:
			// Both uses 5% of the height as its radius.
			deadSpaceTouch = guiTexture.pixelInset.height * 0.05f;
			break;
		}
	}
	
	void Update()
	{
		if ( clickEnabled )
		{
			Touch touch_ = new Touch();
			bool touchOnButton_ = false;

			// Only the first touch hitting the texture is handled; later touches are ignored.
			foreach ( Touch i in Input.touches )
			{ 
				if ( guiTexture.HitTest(i.position) )
				{
					touchOnButton_ = true;
					touch_ = i;
					break;
				}
			}
			
			if ( touchOnButton_ )
			{
				//if started touch on the button
				if ( touch_.phase == TouchPhase.Began )
				{	
					startPosition = touch_.position;
						
					//send the touch to the scripts attached
					SendMessage( "TouchBeganHere", SendMessageOptions.DontRequireReceiver );
						
					PressButton();
				}
					else if ( touch_.phase == TouchPhase.Moved )
				{
					// With FullTexture a finger sliding onto the button presses it without a Began
					// phase.
					if ( deadSpaceType == DeadSpaceType.FullTexture && touchBegan == false )
					{ 
						startPosition = touch_.position;
						
						PressButton();
					}
					
					//if is my touch and it comes outside then i cancel it
					if ( touchBegan )
					{
						currentPosition = touch_.position;
						
						switch( deadSpaceType )
						{
						case DeadSpaceType.Vertical:
							if ( Mathf.Abs( currentPosition.y - startPosition.y ) > deadSpaceTouch )
							{
								ReleaseButton();
							}
							break;
						case DeadSpaceType.Horizzontal:
							if ( Mathf.Abs( currentPosition.x - startPosition.x ) > deadSpaceTouch )
							{
								ReleaseButton();
							}
							break;
						case DeadSpaceType.Both:
							if ( Mathf.Abs( (currentPosition - startPosition).magnitude) > deadSpaceTouch )
							{
								ReleaseButton();
							}
							break;
						}
					}
				}
					else if ( touch_.phase == TouchPhase.Ended && touchBegan )
				{
					//send normal message to touch
					SendMessage( "TouchPhaseClick", SendMessageOptions.DontRequireReceiver );
					
					ReleaseButton();
				}
					else if ( touch_.phase != TouchPhase.Stationary )
				{
					ReleaseButton();
				}
			}
				else
			{
				// A touch leaving the texture, or no touch at all, releases the button.
				ReleaseButton();
			}
		}
		//send message to update
		SendMessage( "UpdateTouch", SendMessageOptions.DontRequireReceiver );
	}
	
	void PressButton()
	{
		touchBegan = true;
		
		//change texture if the texture has off state
		if ( subFolderTexture != string.Empty )
		{
			string nameTexture_ = guiTexture.texture.name.Replace( "-off", "-on" );

			guiTexture.texture = Resources.Load( "Textures/" + subFolderTexture + "/" + nameTexture_ ) as Texture;
		}
		
		//send normal message to pad
		SendMessage( "TouchPhaseBegan", SendMessageOptions.DontRequireReceiver );
	}
	
	void ReleaseButton()
	{
		// The guard keeps TouchPhaseEnded and the texture swap from repeating when already
		// released.
		if ( touchBegan )
		{
			touchBegan = false;
			
			//send normal message to pad
			SendMessage( "TouchPhaseEnded", SendMessageOptions.DontRequireReceiver );

			//change texture if the texture has off state
			if ( subFolderTexture != string.Empty )
			{
				string nameTexture_ = guiTexture.texture.name.Replace( "-on", "-off" );

				guiTexture.texture = Resources.Load( "Textures/" + subFolderTexture + "/" + nameTexture_ ) as Texture;
			}
		}
	}
}
