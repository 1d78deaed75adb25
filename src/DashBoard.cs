/*
 * End-of-round results screen and its two navigation buttons. On the GameDashBoard notification,
 * DashBoard activates its panel objects and reads lamps, points and seconds from counter objects
 * found by tag. It adds the round to the saved running totals, flushes them, and only then lets
 * OnGUI draw the four labelled rows. The restart and menu buttons play a click and wait in a
 * coroutine until it finishes before loading the forest or menu scene.
 */
using UnityEngine;
using System.Collections;

public class DashBoard : MonoBehaviour 
{
	public PositionGUIText positionLabels;
	public PositionGUIText positionResults;
	public GameObject backgroundGM;
	public GameObject restartGM;
	public GameObject goMenuGM;
	public GameObject TextGM;

	private bool showDashboard;
	private Matrix4x4 matrix;
	private int lanternsRound;
	private int pointsRound;
	private int timePlayedRound;
	private int totalPointsRound;	

	void Awake () 
	{	
		NotificationCentre.AddObserver(this, "GameDashBoard");

		// The GUI scale matrix is built once here. OnGUI rects are then laid out in reference
		// units and scaled by the GlobalVariables width and height proportions.
		matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3(GlobalVariables.GetWidthProporsion(), GlobalVariables.GetHeightProporsion(), 1));
	}
	
	void GameDashBoard () 
	{	
		backgroundGM.SetActive(true);
		restartGM.SetActive(true); 
		goMenuGM.SetActive(true);
		TextGM.SetActive(true);
		
		LampsCounter counterLamps = GameObject.FindGameObjectWithTag("lampsCounter").GetComponent<LampsCounter>();
		lanternsRound = counterLamps.GetNumberLamps();
		
		PointsCounter pointsCounter = GameObject.FindGameObjectWithTag("pointsCounter").GetComponent<PointsCounter>();
		pointsRound = pointsCounter.GetNumberPoints();
		
		TimeCounter timeCounter = GameObject.FindGameObjectWithTag("timeCounter").GetComponent<TimeCounter>();
		timePlayedRound = timeCounter.GetSeconds();
		
		// Each whole second played is worth one point. For example, 340 points after 95 seconds
		// gives a total of 435.
		totalPointsRound = pointsRound + timePlayedRound;
		
		// Each stat is read with a default of 0 and written back with the round added, so totals
		// build up across rounds. pointsNum and pointsNumEver both grow by the same round total
		// here.
		int lanternsNumEver = PreviewLabs.PlayerPrefs.GetInt("lanternsNumEver", 0); 
		int pointsNum = PreviewLabs.PlayerPrefs.GetInt("pointsNum", 0);
		int pointsNumEver = PreviewLabs.PlayerPrefs.GetInt("pointsNumEver", 0);
		int timePlayed = PreviewLabs.PlayerPrefs.GetInt("timePlayed", 0);
		
		PreviewLabs.PlayerPrefs.SetInt("lanternsNumEver", lanternsNumEver + lanternsRound);
		PreviewLabs.PlayerPrefs.SetInt("pointsNum", pointsNum + totalPointsRound);
		PreviewLabs.PlayerPrefs.SetInt("pointsNumEver", pointsNumEver + totalPointsRound);
		PreviewLabs.PlayerPrefs.SetInt("timePlayed", timePlayed + timePlayedRound);
		
		PreviewLabs.PlayerPrefs.Flush ();
		
		// Set last, so OnGUI draws nothing until the round values have been filled in.
		showDashboard = true;
	}
	
	void OnGUI ()
	{	
		if(!showDashboard)
		{
			return;
		}
		
		GUI.matrix = matrix;
		
		positionLabels.setPosition();
		positionResults.setPosition();
		
		GUI.Label(positionLabels.GetPosition(), "Lanterns:", positionLabels.textStyle);
		GUI.Label(positionResults.GetPosition(), lanternsRound.ToString(), positionResults.textStyle);
		
		// The rows below the first use offsets of 120, 200 and 280 passed to
		// GetPositionVerticalOffset. These are in layout units, before the GUI matrix scales them.
		GUI.Label(positionLabels.GetPositionVerticalOffset(120), "Points:", positionLabels.textStyle);
		GUI.Label(positionResults.GetPositionVerticalOffset(120), pointsRound.ToString(), positionResults.textStyle);
		
		GUI.Label(positionLabels.GetPositionVerticalOffset(200), "Bonus Time:", positionLabels.textStyle);
		GUI.Label(positionResults.GetPositionVerticalOffset(200), timePlayedRound.ToString(), positionResults.textStyle);
		
		GUI.Label(positionLabels.GetPositionVerticalOffset(280), "Total:", positionLabels.textStyle);
		GUI.Label(positionResults.GetPositionVerticalOffset(280), totalPointsRound.ToString(), positionResults.textStyle);
	}
}

public class DashBoardGoMenu : TouchTextureCTRL 
{
	public AudioSource clickSound;

	void TouchPhaseClick () 
	{
		clickSound.Play();
		StartCoroutine(GoToMenu());
	}
	
	IEnumerator GoToMenu ()
	{
		// Polls once per frame until the click stops, so the sound is not cut off when the new
		// scene loads.
		while(clickSound.isPlaying)
		{
			yield return null;
		}
		
		Application.LoadLevel("menu");
	}
}

public class DashBoardRestart : TouchTextureCTRL 
{
	public AudioSource clickSound;
	
	void TouchPhaseClick () 
	{	
		clickSound.Play();
		StartCoroutine(Restat());
	}
	
	IEnumerator Restat ()
	{
		while(clickSound.isPlaying)
		{
			yield return null;
		}
		
		Application.LoadLevel("forest");
	}
}
