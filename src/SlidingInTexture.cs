/*
 * Slides a GUITexture vertically between its starting inset position and a spot below the screen.
 * Setting slidingOption to In or Out starts a move. Update eases that move with SmoothStep after
 * an optional delay, then resets slidingOption to None. scrollPosition offsets either destination.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class SlidingInTexture : MonoBehaviour
{
	public float delay = 0.0f;
	
	public bool smoothSlide = true;
	
	public float speed = 0.7f;
	
	public enum SlidingOption { None, In, Out };
	public SlidingOption slidingOption = SlidingOption.None;
	
	public float scrollPosition = 0f;
	
	private SlidingOption prevSlidingOption = SlidingOption.None;
	
	private float originalPositionY;
	private float hiddenPositionY;
	
	private float countTime = 0f;
	
	void Start()
	{
		originalPositionY = guiTexture.pixelInset.y;
		// Places the texture's top a full screen below its start. For example, a screen height of
		// 800, inset y of 100 and height of 200 gives -800 - 200 + 100 = -900.
		hiddenPositionY = -Screen.height - guiTexture.pixelInset.height + guiTexture.pixelInset.y;
		
		if ( slidingOption != SlidingOption.None )
			guiTexture.pixelInset = new Rect( guiTexture.pixelInset.x, hiddenPositionY, 
												guiTexture.pixelInset.width, guiTexture.pixelInset.height );
		
		prevSlidingOption = slidingOption;
	}
	
	void Update () 
	{
		if ( slidingOption != SlidingOption.None )
		{
			float posY = 0;	
			float startPosY = guiTexture.pixelInset.y;
			float destposY;
			
			if ( slidingOption == SlidingOption.In )
			{
				destposY = originalPositionY + scrollPosition;
				
				// Reversing direction mid-move restarts the delay and the easing clock.
				if ( prevSlidingOption == SlidingOption.Out )
					countTime = 0;
			}
				else
			{
				destposY = hiddenPositionY + scrollPosition;
				
				if ( prevSlidingOption == SlidingOption.In )						
					countTime = 0;
			}
			
			prevSlidingOption = slidingOption;
			
			if ( countTime >= delay )
			{	
				if ( smoothSlide )
					posY = Mathf.SmoothStep( startPosY, destposY, (countTime-delay) * speed );
				else
					posY = destposY;
			}
				else
			{
				posY = startPosY;
			}
					
			countTime += Time.deltaTime;
			
			if ( posY == destposY || (countTime - delay) * speed > 0.99f )
			{
				slidingOption = SlidingOption.None;
				
				posY = destposY;
				countTime = 0;
			}
			
			guiTexture.pixelInset = new Rect( guiTexture.pixelInset.x, posY, 
												guiTexture.pixelInset.width, guiTexture.pixelInset.height );
		} 
	}
 }
