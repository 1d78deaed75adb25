/*
 * Full-screen GUITexture overlay that fades in, fades out, or fades to a partial dark tint.
 * Notification handlers and public methods set the colour, delay, speed and a StateFading value.
 * Update then runs the matching step each frame until a threshold ends it and resets the state to
 * None. GamePause starts the dark tint, and GamePlaying starts the fast fade-in.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class ScreenFadeInOut : MonoBehaviour 
{
	public enum StateFading
	{
		None,
		In,
		Out,
		Opaque
	}
	
	public StateFading stateFading = ScreenFadeInOut.StateFading.None;
	private float timeCount = 0.0f;
	public float fadeSpeed = 1.2f;
	public float delayFade = 0.1f;
	
	/// <summary>
	/// Captured in Awake. Fading in moves the overlay back to this depth, while fading out moves it
	/// to z 10.
	/// </summary>
	private float defaultZPosition = 2f;

	void Awake () 
	{
		guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		// Starts fully opaque white, so the view stays covered until a fade-in is posted.
		guiTexture.color = Color.white;	
		
		NotificationCentre.AddObserver(this, "ScreenFadeOpaque");
		NotificationCentre.AddObserver(this, "ScreenFadeIn");
		NotificationCentre.AddObserver(this, "ScreenFadeInFast");
		NotificationCentre.AddObserver(this, "ScreenFadeOut");
		NotificationCentre.AddObserver(this, "GamePause");
		NotificationCentre.AddObserver(this, "GamePlaying");
		
		defaultZPosition = transform.position.z;
	}
	
	void Update () 
	{
		if(stateFading == StateFading.In)
		{
			FadingIn();
		}
		else if (stateFading == StateFading.Opaque)
		{
			FadingOpaque();
		}
		else if (stateFading == StateFading.Out) 
		{
			FadingOut();
		}
	}
	
	private void FadingIn ()
	{	
		if(timeCount >= delayFade)
		{
			transform.position = new Vector3 (0,0,defaultZPosition);
			// The lerp removes a fixed fraction of the remaining alpha each frame, so it slows
			// down and never reaches zero by itself; hence the 0.01 cutoff. For example, speed 3
			// at 60 fps removes 5% per frame.
			guiTexture.color = Color.Lerp(guiTexture.color, new Color (guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, 0.0f), fadeSpeed * Time.deltaTime);	
			
			if(guiTexture.color.a <= 0.01f)
			{
				guiTexture.color = Color.clear;
				guiTexture.enabled = false;
				timeCount = 0.0f;
				stateFading = StateFading.None;
			}
		}
		else
		{
			timeCount += Time.deltaTime;
		}
	}
		
	private void FadingOut ()
	{
		if(timeCount >= delayFade)
		{			
			transform.position = new Vector3 (0,0,10);	
			guiTexture.enabled = true;
			guiTexture.color = Color.Lerp(guiTexture.color, new Color (guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, 1.0f), fadeSpeed * Time.deltaTime);		
			
			// The lerp keeps the current RGB, so the colour changes to black only when the fade
			// ends.
			if(guiTexture.color.a >= 0.99f)				
			{
				guiTexture.color = Color.black;	
				stateFading = StateFading.None;
				timeCount = 0.0f;
			}
		}
		else
		{
			timeCount += Time.deltaTime;
		}
	}
	
	private void FadingOpaque ()
	{
		if(timeCount >= delayFade)
		{
			guiTexture.enabled = true;
			guiTexture.color = Color.Lerp(guiTexture.color, new Color (0.0f, 0.0f, 0.0f, 1.0f), fadeSpeed * Time.deltaTime);	
			
			// Stops at 30% alpha, leaving a see-through dark layer. At speed 1 and 60 fps,
			// starting from 0, this takes about 22 frames.
			if(guiTexture.color.a >= 0.3f)
			{
				stateFading = StateFading.None;
				timeCount = 0.0f;
			}
		}
		else
		{
			timeCount += Time.deltaTime;
		}
	}
	
	private void GamePause ()
	{	
		guiTexture.enabled = true;
		guiTexture.color = new Color (0.0f, 0.0f, 0.0f, 0.0f);
		ScreenFadeOpaque();
	}
	
	private void GamePlaying ()
	{	
		guiTexture.enabled = true;
		ScreenFadeInFast ();
	}
	
	public void ScreenFadeOpaque ()
	{
		guiTexture.enabled = true;
		guiTexture.color = new Color (0.0f, 0.0f, 0.0f, 0.0f);
		// Each trigger zeroes delayFade, so the fade starts on the next Update.
		delayFade = 0f;
		fadeSpeed = 1.0f;
		stateFading = StateFading.Opaque;
	}
	
	public void ScreenFadeOut ()
	{
		guiTexture.enabled = true;
		guiTexture.color = new Color (1.0f, 1.0f, 1.0f, guiTexture.color.a);
		delayFade = 0f;
		fadeSpeed = 1.5f;
		stateFading = StateFading.Out;
	}
	
	public void ScreenFadeIn ()
	{		
		guiTexture.enabled = true;
		delayFade = 0f;
		fadeSpeed = 1.0f;
		stateFading = StateFading.In;
	}
	
	public void ScreenFadeInFast ()
	{		
		guiTexture.enabled = true;
		delayFade = 0f;
		fadeSpeed = 3.0f;
		stateFading = StateFading.In;
	}
}
