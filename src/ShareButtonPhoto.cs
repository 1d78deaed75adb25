/*
 * Photo button. A click hides and locks both menus, changes the camera touch behaviour, and starts
 * ScreenshotCountDown at Wait. The ScreenshotEncode coroutine then waits on the countdown's state
 * at each step: it captures the screen at Shoot, triggers the flash, scales and encodes a JPEG,
 * saves it on device, waits for the share answer, sends an Android share intent if the answer is
 * yes, and restores the menus.
 */
using UnityEngine;
using System.Collections;

public class ShareButtonPhoto : TouchTextureCTRL
{
	public GameObject countDown;
	private ScreenshotCountDown myCountdown;

	void Awake()
	{
		myCountdown=countDown.GetComponent<ScreenshotCountDown>();

		NotificationCentre.AddObserver (this, "MenuRightEnableTouch");
		NotificationCentre.AddObserver (this, "MenuRightDisableTouch");
	}

	/// <summary>
	/// Posts the menu and camera notifications first so the countdown runs with both menus off and
	/// camera auto-spin stopped.
	/// </summary>
	void TouchPhaseClick()
	{
		NotificationCentre.PostNotification (this, "SoundClickButton");
		
		// slide off both menus
		NotificationCentre.PostNotification (this, "MenuLeftDisableTouch");
        NotificationCentre.PostNotification(this, "MenuLeftSlideOffMenu");
		NotificationCentre.PostNotification(this, "MenuRightDisableTouch");
		NotificationCentre.PostNotification(this, "MenuRightSlideOffMenu");
		NotificationCentre.PostNotification (this, "MenuCameraDisableAutoSpin");

 		NotificationCentre.PostNotification (this, "MenuCameraFullTouchAreaActive");

		countDown.GetComponent<ScreenshotCountDown>().enabled=true;
		myCountdown.countDownState=ScreenshotCountDown.CountDownStates.Wait;
	
		StartCoroutine (ScreenshotEncode());
	}
	
	public IEnumerator ScreenshotEncode()
	{
        // Polls once per frame until the countdown's own timers reach Shoot.
        while(myCountdown.countDownState!=ScreenshotCountDown.CountDownStates.Shoot)
        {
            yield return null;
        }

		// wait for graphics to render
		yield return new WaitForEndOfFrame();
		
 		Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
 		screenTexture.ReadPixels( new Rect(0, 0,Screen.width,Screen.height), 0, 0 );
		
		// Flash is set only after the pixels are read, so the white flash never appears in the
		// photo.
		myCountdown.countDownState=ScreenshotCountDown.CountDownStates.Flash;
		
		// Waits for the flash to fade fully before the slower scaling and encoding begin.
		while(myCountdown.countDownState!=ScreenshotCountDown.CountDownStates.Processing)
		{
			yield return null;
		}
		
		screenTexture.Apply();

		// OUR PHOTO and TEXTURES ARE GOOGLE-PLUS SIZE!
		
		if(Screen.width>1280)
		{
			// Example: a 1920×1200 screen gives perc 0.6667, so the texture becomes 1280×800.
			float perc=1280f / screenTexture.width;
			TextureScale.Bilinear(screenTexture,Mathf.FloorToInt(1280f),Mathf.FloorToInt(screenTexture.height * perc));
				
			yield return new WaitForSeconds(0.5f);
		}

		JPGEncoder encoder = new JPGEncoder(screenTexture,75);

		// Polled once per frame until the encoder reports isDone.
		while(!encoder.isDone) 
			yield return null; // wait for encoding
		
		// The JPEG holds the photo now: the full-screen texture is freed.
		Destroy(screenTexture);
			
		NotificationCentre.PostNotification(this,"MenuCameraDisableTilt");

		string destination=string.Empty;
		
		// stop encoding when in editor (only in droid)
		if(!Application.isEditor)
		{
            AndroidJavaClass Environment = new AndroidJavaClass ("android.os.Environment");
			
			if(Environment.CallStatic<string> ("getExternalStorageState").Equals("mounted"))
			{			
				AndroidJavaObject externalStorageDirectory = Environment.CallStatic<AndroidJavaObject>("getExternalStorageDirectory");					
				destination = System.IO.Path.Combine(externalStorageDirectory.Call<string>("getPath"), "Makura");
					
				if(!System.IO.Directory.Exists(destination))
				{
					try{
						System.IO.Directory.CreateDirectory(destination);					
						destination=System.IO.Path.Combine(destination,System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss")+".jpg");
					}
					catch(System.Exception e)
					{
						destination=System.IO.Path.Combine(Application.persistentDataPath,System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss")+".jpg");
						myCountdown.SetErrorPathPhoto(e.Message);
					}
				}
				else
				{
					destination=System.IO.Path.Combine(destination,System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss")+".jpg");
				}
			}
			else
			{
				destination=System.IO.Path.Combine(Application.persistentDataPath,System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss")+".jpg");
			}

			if(!Application.isEditor)
	 			System.IO.File.WriteAllBytes(destination, encoder.GetBytes());
		}
 		
        // Done makes the countdown fade its text and then ask the share question.
        myCountdown.countDownState=ScreenshotCountDown.CountDownStates.Done;
			
		NotificationCentre.PostNotification(this,"MenuCameraEnableAutoSpin");
			
		// Waits for ShareYes or ShareNo, which ScreenshotCountDown sets from the answer buttons.
		while(myCountdown.countDownState != ScreenshotCountDown.CountDownStates.ShareYes
		      && myCountdown.countDownState != ScreenshotCountDown.CountDownStates.ShareNo)
		{
			yield return null;
		}
		
		// when in editor or share is no, just close
		if(myCountdown.countDownState==ScreenshotCountDown.CountDownStates.ShareYes && !Application.isEditor)
		{
			
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse","file://" + destination);
								
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"),uriObject);
			intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");
			
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity", intentObject);
		}
		
        // Close starts the countdown's fade-out; the camera and both menus are restored after it.
        myCountdown.countDownState=ScreenshotCountDown.CountDownStates.Close;

 		NotificationCentre.PostNotification (this, "MenuCameraEnableTilt");
 		NotificationCentre.PostNotification (this, "MenuCameraNormalTouchAreaActive");
		
		NotificationCentre.PostNotification (this, "MenuLeftSlideInMenu");
		NotificationCentre.PostNotification (this, "MenuRightSlideInMenu");
	}
	
	/// <summary>
	/// Right-menu enable and disable notifications switch this button's clicks.
	/// </summary>
	void MenuRightEnableTouch()
	{
		clickEnabled=true;
	}
	
	void MenuRightDisableTouch()
	{
		clickEnabled=false;
	}
}
