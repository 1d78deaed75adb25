/*
 * Runs the cheat-code entry pop-up. OnGUI draws a text area while the control's texture is shown,
 * and a click on the control checks the typed code. Each accepted code works once, tracked by its
 * own saved flag. On success it credits points and unlocks, flushes PlayerPrefs and hides the
 * texture, which removes the field and ignores clicks until OnEnable shows it again.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class GadgetsCheatCodeControl : TouchTextureCTRL
{
	public GUIText 				resultText;
	public GUIStyle				styleFieldName;
	public GadgetsShotsButton 	swirlButton;
	public GadgetsShotsButton 	waveButton;
	private string				cheatCode		= string.Empty;
	private TouchAreaActive		textFieldName 	= new TouchAreaActive(340,220,600,80);
	
	void Awake ()
	{
		// Scales the font by the width proportion, rounding down. For example, size 40 at
		// proportion 0.5 becomes 20.
		styleFieldName.fontSize = Mathf.FloorToInt(styleFieldName.fontSize * GlobalVariables.GetWidthProporsion());
	}
	
	void OnEnable ()
	{
		cheatCode = string.Empty;
		resultText.text = "You can find codes in the game\nor on my blog!\nwww.studio.example";
		guiTexture.enabled = true;
	}
	
	void OnGUI ()
	{
		if(guiTexture.enabled)
			cheatCode = GUI.TextArea(textFieldName.GetAreaActive(),cheatCode,10,styleFieldName);
	}
	
	void TouchPhaseClick ()
	{
		if(!guiTexture.enabled)
			return;
		NotificationCentre.PostNotification(this,"SoundClickButton");
		
		switch(cheatCode){
			case "glowcode":
				if(!PlayerPrefs.GetBool("cheatCode01",false)){
					resultText.text = "Great!\n- You got 10.000 points\n- Unlocked all the gadgets\n- Unlocked all the difficulty levels!";
					cheatCode = string.Empty;
					PlayerPrefs.SetBool("cheatCode01",true);
					// Adds to the stored points rather than overwriting them. It also sets three
					// difficulty levels and both gadget unlock flags, then refreshes those gadget
					// tiles through EnableGadget.
					PlayerPrefs.SetInt("pointsNum",PlayerPrefs.GetInt("pointsNum",0) + 10000);
					PlayerPrefs.SetInt("numLevelsEnabled",3);
					PlayerPrefs.SetBool("first-blastenabled",true);
					swirlButton.EnableGadget();
					PlayerPrefs.SetBool("second-blastenabled",true);
					waveButton.EnableGadget();
					PlayerPrefs.Flush();
					guiTexture.enabled = false;
				}else{
					resultText.text = "You have already used this code!";
					cheatCode = string.Empty;
				}
			break;
			case "glow-5k":
				if(!PlayerPrefs.GetBool("cheatCode02",false)){
					resultText.text = "Great!\n- You got 5.000 points!";
					cheatCode = string.Empty;
					PlayerPrefs.SetBool("cheatCode02",true);
					PlayerPrefs.SetInt("pointsNum",PlayerPrefs.GetInt("pointsNum",0) + 5000);
					// Updates the on-screen points counter directly so it shows the new total at
					// once.
					GameObject.FindGameObjectWithTag("pointsCounter").GetComponent<GUIText>().text = PlayerPrefs.GetInt("pointsNum",0).ToString();
					PlayerPrefs.Flush();
					guiTexture.enabled = false;
				}else{
					resultText.text = "You have already used this code!";
					cheatCode = string.Empty;
				}
			break;
			// An empty entry only prompts and leaves the field as it is.
			case "":
				resultText.text = "Insert the code.";
			break;
			default:
					resultText.text = "Wrong!\nDon't try to cheat the Cheat Code! :-p";
					cheatCode = string.Empty;
			break;
		}
	}
}
