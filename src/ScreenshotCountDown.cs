/*
 * Runs the on-screen side of taking a photo as a per-frame state machine. Update itself moves
 * through Wait, Start, Three, Two and One, and reaches Shoot after about four seconds.
 * ShareButtonPhoto then drives the rest: it sets Flash (which fades into Processing), then Done
 * (which fades into ShareQuestion), and finally Close after reading ShareYes or ShareNo. Close
 * leads to Die, which clears everything, sets None and disables the component. OnGUI draws the
 * message and the countdown number through a matrix scaled from a 1280×800 layout.
 */
using UnityEngine;

public class ScreenshotCountDown : MonoBehaviour
{

	public string text="Move the camera arround";
	public string number=string.Empty;

	public GUIStyle textStyle;
	public GUIStyle numberStyle;
	
	public GameObject buttonYes;
	public GameObject buttonNo;
	
	public enum CountDownStates {Wait,Start,Three,Two,One,Shoot,
	Flash,FlashFading,Processing,Done,ShareQuestion,ShareYes,ShareNo,Close,Die,None};
	public CountDownStates countDownState=CountDownStates.None;

	/// <summary>
	/// Layout rectangle in 1280×800 units; the matrix built in Awake scales it to the real screen.
	/// </summary>
	private Rect rectScreen = new Rect( 0f, 0f, 1280f, 800f );
	
	/// <summary>
	/// Set by each state in Update and read by OnGUI to choose which labels to draw.
	/// </summary>
	private bool showText=false,showNumber=false;

	private Matrix4x4 matrix;
	
	/// <summary>
	/// Counts seconds inside timed states and is reset to 0 whenever such a state moves on.
	/// </summary>
	private float timer;
	
	/// <summary>
	/// Empty means the photo was saved without error; any other text switches the question to the
	/// problem message.
	/// </summary>
	private string errorPath=string.Empty;

	void Awake()
	{
		// Scale-only matrix, so a label laid out at 1280×800 is stretched by the width and height
		// proportions.
		matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity, new Vector3( GlobalVariables.GetWidthProporsion(), GlobalVariables.GetHeightProporsion(), 1.0f ) );
	}

	void Start()
	{
		timer=0f;
		// Everything starts fully transparent, so nothing shows until a state fades it in.
		guiTexture.color=new Color(0f,0f,0f,0f);
		textStyle.normal.textColor=new Color(1.0f,1.0f,1.0f,0f);
		numberStyle.normal.textColor=new Color(0.0f,0.0f,0.0f,0f);
		text=string.Empty;
	}

	void Update()
	{
		switch(countDownState)
		{
		// Final reset. Setting None means that even if the component is enabled again, Update does
		// nothing until a caller sets Wait.
		case CountDownStates.Die:

			guiTexture.color=new Color(0f,0f,0f,0f);
			guiTexture.enabled=false;
			textStyle.normal.textColor=new Color(1.0f,1.0f,1.0f,0f);
			text = string.Empty;
			errorPath=string.Empty;
			countDownState=CountDownStates.None;
			// This disables this same component, so Update stops running after this frame.
			gameObject.GetComponent<ScreenshotCountDown>().enabled=false;
			showText=false;showNumber=false;
			break;
		
		case CountDownStates.Close:

        	// Fade background
			guiTexture.color = Color.Lerp(guiTexture.color,new Color(0f,0f,0f,0f),Time.deltaTime*5f);

        	// Fade text while the question is gone
			textStyle.normal.textColor = Color.Lerp(textStyle.normal.textColor,new Color(1.0f,1.0f,1.0f,1.0f),Time.deltaTime*5f);

			buttonNo.SetActive(false);
			buttonYes.SetActive(false);

        	// wait to reset to start position
			timer+=Time.deltaTime;
			// The close fade runs for one second before Die clears everything.
			if(timer>1f)
			{
				countDownState=CountDownStates.Die;
				timer=0f;
			}
			
			showText=false;showNumber=false;
			break;
				

		// Question text depends on whether SetErrorPathPhoto recorded an error message.
		case CountDownStates.ShareQuestion:

			if(errorPath==string.Empty)
			{
				text="Photo taken!\nWould you like to open and share it now?";
			}
			else
			{
				text="There has been a problem!\nWould you like to try to open the photo now?";
			}

        	// Fade text back
			textStyle.normal.textColor=Color.Lerp(textStyle.normal.textColor,new Color(1.0f,1.0f,1.0f,1.0f),Time.deltaTime*3f);

			buttonNo.SetActive(true);
			buttonYes.SetActive(true);

			// Each clicked flag is cleared once read, so an old tap cannot answer the next
			// question. If both flags are set in the same frame, No wins because it is checked
			// last.
			if(buttonYes.GetComponent<ShareButtonYes>().clicked)
			{
				countDownState=CountDownStates.ShareYes;
				buttonYes.GetComponent<ShareButtonYes>().clicked=false;
			}

			if(buttonNo.GetComponent<ShareButtonNo>().clicked)
			{
				countDownState=CountDownStates.ShareNo;
				buttonNo.GetComponent<ShareButtonNo>().clicked=false;
			}
			
			showText=true;showNumber=false;
			break;

		// Fades the message out; below an alpha of 0.05 it snaps to 0 and the question state
		// begins.
		case CountDownStates.Done:

				// hide our question
				textStyle.normal.textColor=Color.Lerp(textStyle.normal.textColor,new Color(1.0f,1.0f,1.0f,0f),Time.deltaTime*3f);

				if(textStyle.normal.textColor.a<0.05f)
				{	
					textStyle.normal.textColor=new Color(1.0f,1.0f,1.0f,0f);
					countDownState=CountDownStates.ShareQuestion;
				}
			
			showText=true;showNumber=false;
			break;
			
		// Holds the dim overlay and processing text until ShareButtonPhoto sets Done.
		case CountDownStates.Processing:
			
			guiTexture.color=new Color(0f,0f,0f,0.35f);
			guiTexture.enabled=true;
			textStyle.normal.textColor=Color.white;
			text="...processing...";
			
			showText=true;showNumber=false;
			break;
			
		case CountDownStates.FlashFading:

			// Lerp with deltaTime × 6 closes a share of the remaining gap each frame; at 60 fps
			// that is 10% per frame, so alpha never reaches 0 exactly, hence the 0.05 threshold.
			guiTexture.color = Color.Lerp(guiTexture.color,new Color(1f,1f,1f,0f),Time.deltaTime*6f);
			if(guiTexture.color.a<0.05f)
			{
				guiTexture.color=new Color(0f,0f,0f,0f);
				guiTexture.enabled=false;
				countDownState = CountDownStates.Processing;
			}
			
			showText=false;showNumber=false;
			break;
			
		// Lasts one frame: full white, then FlashFading takes over and the shutter sound plays.
		case CountDownStates.Flash:
			guiTexture.color=new Color(1f,1f,1f,1f);
			countDownState = CountDownStates.FlashFading;
			audio.Play();
			
			showText=false;showNumber=false;
			break;
			
		case CountDownStates.One:
			FadeNumber();

			timer+=Time.deltaTime;
			// Sets Shoot, which has no case here, so Update idles until ShareButtonPhoto sets
			// Flash.
			if(timer>1f)
			{
				timer=0f;
				countDownState=CountDownStates.Shoot;
			}
			
			showText=false;showNumber=true;
			break;
			
		case CountDownStates.Two:
			FadeNumber();

			timer+=Time.deltaTime;
			if(timer>1f)
			{
				countDownState = CountDownStates.One;
				ShowNumber("1");
				timer=0f;
			}
			
			showText=false;showNumber=true;
			break;
			
		case CountDownStates.Three:
			
			FadeNumber();
			
			timer+=Time.deltaTime;
			if(timer>1f)
			{
				countDownState = CountDownStates.Two;
				ShowNumber("2");
				timer=0f;
			}
			
			showText=false;showNumber=true;
			break;
			
		// Shows "go...", fades the overlay and text out, and after one second snaps them to
		// transparent and starts "3".
		case CountDownStates.Start:

			FadeNumber();
			
			// fade backgorund manually
			guiTexture.color=Color.Lerp(guiTexture.color,new Color(1f,1f,1f,0f),Time.deltaTime*4f);

			// fade text and remove question
			textStyle.normal.textColor=Color.Lerp(textStyle.normal.textColor,new Color(1.0f,1.0f,1.0f,0f),Time.deltaTime*4f);
			
			timer+=Time.deltaTime;
			if(timer>1f)
			{
				// just in case stuff
				guiTexture.color=new Color(1f,1f,1f,0f);
				textStyle.normal.textColor=new Color(1.0f,1.0f,1.0f,0f);

				countDownState=CountDownStates.Three;
				ShowNumber("3");
				timer=0f;
			}
			
			showText=true;showNumber=true;
			break;
		case CountDownStates.Wait:

			// Fade background manually
			guiTexture.color=Color.Lerp(guiTexture.color,new Color(0f,0f,0f,0.35f),Time.deltaTime*6f);
			guiTexture.enabled=true;

			// Fade text in
			textStyle.normal.textColor=Color.Lerp(textStyle.normal.textColor,Color.white,Time.deltaTime*6f);
			text="Touch the screen\nplace the camera around your Makura!";

			// Any touch on the screen starts the countdown.
			if(Input.touches.Length>0)
			{
				countDownState=CountDownStates.Start;
				ShowNumber("go...");
				timer=0f;
			}
			
			showText=true;showNumber=false;
			break;
		}
	}
	
	
	/// <summary>
	/// Resets each number to 268 px and opaque white, so every digit starts large and then shrinks.
	/// </summary>
	private void ShowNumber(string showTheNumber)
	{
		numberStyle.fontSize=268;
		numberStyle.normal.textColor=Color.white;
		number=showTheNumber;
	}
	
	/// <summary>
	/// Shrinks by one pixel per frame, so the speed depends on frame rate; at 60 fps a number goes
	/// from 268 to about 208 in one second.
	/// </summary>
	private void FadeNumber()
	{
		// reduce size by 1px
		numberStyle.fontSize=numberStyle.fontSize-1;
		
		// fade style manually
		numberStyle.normal.textColor=Color.Lerp(numberStyle.normal.textColor,new Color(1f,1f,1f,0f),Time.deltaTime*3f);
	}

	void OnGUI()
	{		
		GUI.matrix = matrix;

		if(showText)
			GUI.Label( rectScreen, text, textStyle );
		
		if(showNumber)
			GUI.Label( rectScreen, number, numberStyle );
	}
	
	/// <summary>
	/// Called by ShareButtonPhoto with an exception message when the photo folder cannot be
	/// created.
	/// </summary>
	public void SetErrorPathPhoto(string er)
	{
		errorPath=er;
	}
}
