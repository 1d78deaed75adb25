/*
 * Draws an editable user-name text area, capped at 15 characters, inside a fixed touch area; the
 * style's font size is scaled once by the width proportion and floored.
 */
using UnityEngine;

public class SettingsUserNameControl : MonoBehaviour
{
	public GUIStyle styleFieldName;
	[System.NonSerialized]
	public string userName=string.Empty;

	private TouchAreaActive textFieldName = new TouchAreaActive(340f,300f,600f,80f);

	void Awake()
	{
		styleFieldName.fontSize=Mathf.FloorToInt( styleFieldName.fontSize * GlobalVariables.GetWidthProporsion() );
	}

	void OnGUI()
	{
		// The value returned each frame is written back, so typed edits persist between frames.
		userName = GUI.TextArea(textFieldName.GetAreaActive(), userName, 15, styleFieldName);
	}
}
