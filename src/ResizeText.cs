/*
 * Scales this GUIText's pixel offset and font size once on Awake, using the height proportion for
 * every value.
 */
using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class ResizeText : MonoBehaviour
{
	void Awake()
	{		
		float newPosX=guiText.pixelOffset.x * GlobalVariables.GetHeightProporsion();
		float newPosY=guiText.pixelOffset.y * GlobalVariables.GetHeightProporsion();
		
		float newFontSize=guiText.fontSize * GlobalVariables.GetHeightProporsion();
		
		guiText.pixelOffset=new Vector2(newPosX,newPosY);
		// The font size is floored; for example, 20 × 0.66 = 13.2 gives 13.
		guiText.fontSize=Mathf.FloorToInt(newFontSize);
		
	}
}
