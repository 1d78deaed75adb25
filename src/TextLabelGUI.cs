/*
 * Label settings that setGUIStyle copies into textStyle, scaling fontSize by the width proportion;
 * call it before GetGUIStyle or the style keeps its defaults.
 */
using UnityEngine;

[System.Serializable]
public class TextLabelGUI {
	public Font font;
	public float fontSize=20;
	public Color fontColor= Color.black;
	public TextAnchor alignment= TextAnchor.UpperCenter;
	public GUIStyle textStyle = new GUIStyle();
	public float marginTop;
	public string text=string.Empty;
	
	public void setGUIStyle(){
		// FloorToInt truncates, e.g. 20 at proportion 0.77 gives 15.
		textStyle.fontSize=Mathf.FloorToInt(fontSize*GlobalVariables.GetWidthProporsion());
		textStyle.font=font;
		textStyle.normal.textColor= fontColor;
		textStyle.alignment=alignment;
	}
	public GUIStyle GetGUIStyle () {
		return textStyle; 
	}

}
