/*
 * Builds the credits text once, draws it in a scaled GUI scroll view and scrolls it every frame.
 * Awake fixes the scale matrix and the rich-text string, and OnEnable resets the scroll to the
 * top. Update either follows a one-finger drag or advances on its own, and wraps back to the top
 * near the end of the inner box. OnGUI renders the label at the current scrollPosition.
 */
using UnityEngine;

public class CreditsScript : MonoBehaviour
{
	
	private Matrix4x4 	matrix;
	public ScrollablBoxGUI 	container = new ScrollablBoxGUI();
	public Vector2 			scrollPosition 	= Vector2.zero;
	public GUIStyle			myStyle 		= new GUIStyle();
	
	private float 			previousPosition;
	private float 			currentPosition;
	
	private string			textShowed = string.Empty;
	
	void Awake ()
	{
		// Scales all GUI drawing by the width and height proportions, so container rectangles are
		// given in unscaled units.
		matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(GlobalVariables.GetWidthProporsion(), GlobalVariables.GetHeightProporsion(), 1));
		
		textShowed = boldText("M a k u r a") + newLine(1) + "<i>v 0.6 - demo</i>" +
					newLine(3) + boldText("Robin") + newLine(1) + "Creative Director\nDeveloping/Modelling\nRigging/Animating\nwww.studio.example" +
					newLine(3) + boldText("Sam") + newLine(1) + "Concept Artist\nGUI Designer\n3D Modeller\nwww.artist.example" +
					newLine(3) + boldText("Game Testers") + newLine(1) + "Alan Smith\nBen Carter\nChris Doyle\nDana Evans" +
					newLine(3) + "Soundtrack:\nExciting Trailer\nBy Frank Gale\n\nSFX thanks to freesfx.co.uk\n\nFont: Poetsen\nby Hugo Lane and Ian Moss" +
					newLine(3) + boldText("Special Thanks") + newLine(1) + "Jane Brook\nKim Porter\nLee Turner\nMia Walsh";
	}
	
	void OnGUI ()
	{
		GUI.matrix = matrix;
		scrollPosition = GUI.BeginScrollView(container.GetPosition(),scrollPosition,container.GetBoxInside(),GUIStyle.none,GUIStyle.none);
			GUI.Label(new Rect(0,0,container.GetSizeBoxX(),container.GetBoxInside().height),textShowed,myStyle);
		GUI.EndScrollView();
	}
	
	void OnEnable ()
	{
		scrollPosition = Vector2.zero;
		container.setPosition();
	}
	
	void Update ()
	{
		if(Input.touches.Length > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				currentPosition = Input.GetTouch(0).position.y;
				// Vertical drag since the previous touch frame. Any step over 20 becomes a fixed
				// 50, while steps of 20 or less and negative steps pass through unchanged.
				float distPerc = currentPosition - previousPosition;
				if(distPerc > 20)
					distPerc = 50;
				scrollPosition = new Vector2(0,scrollPosition.y + distPerc);
				
				// Wraps to the top once the offset is within one unit of the last scrollable
				// offset, which is the inner height minus the visible height.
				if(scrollPosition.y >= container.sizeBoxInside.y - container.sizeBox.y - 1)
				{
					scrollPosition = new Vector2(0,0);	
				}
			}
		
			// Recorded on every touch frame, including the first, so the first Moved delta is
			// measured from where the touch began.
			previousPosition = Input.GetTouch(0).position.y;
		}else{
			// Auto-scroll runs at 100 units per second times the height proportion. For example, a
			// 0.016 s frame at proportion 1 moves the text 1.6 units.
			scrollPosition = new Vector2(0,scrollPosition.y + GlobalVariables.GetHeightProporsion()*Time.deltaTime*100);
			
			if(scrollPosition.y >= container.sizeBoxInside.y - container.sizeBox.y - 1)
			{
				scrollPosition = new Vector2(0,0);	
			}
		}
	}
	
	string boldText (string text)
	{
		return "<size=70>" + text + "</size>";
	}
	
	/// <summary>
	/// Returns number newline characters; zero or a negative number gives an empty string.
	/// </summary>
	string newLine (int number)
	{
		string newLine = string.Empty;
		for(int i = 0;i < number;i++)
			newLine += "\n";
		return newLine;
	}
}
