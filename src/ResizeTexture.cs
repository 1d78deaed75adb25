/*
 * Rescales this GUITexture's pixelInset once on Awake. Vertical mode multiplies all four values by
 * the height proportion, which keeps the texture's shape. ScreenProporsion multiplies x and width
 * by the width proportion and y and height by the height proportion, stretching the texture to the
 * screen's aspect.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class ResizeTexture : MonoBehaviour
{
	
	public enum Scale {Vertical, ScreenProporsion};
	public Scale scale = Scale.Vertical;
	
	void Awake()
	{		
		float newWidth=0f,newPosX=0f,newHeight=0f,newPosY=0f;
		
		switch(scale)
		{
			case Scale.ScreenProporsion:
				newPosX=guiTexture.pixelInset.x * GlobalVariables.GetWidthProporsion();
				newWidth=guiTexture.pixelInset.width * GlobalVariables.GetWidthProporsion();
				
				newHeight=guiTexture.pixelInset.height * GlobalVariables.GetHeightProporsion();
				newPosY=guiTexture.pixelInset.y * GlobalVariables.GetHeightProporsion();
			break;
			
			case Scale.Vertical:
				newPosX=guiTexture.pixelInset.x * GlobalVariables.GetHeightProporsion();
				newWidth=guiTexture.pixelInset.width * GlobalVariables.GetHeightProporsion();
				
				newHeight=guiTexture.pixelInset.height * GlobalVariables.GetHeightProporsion();
				newPosY=guiTexture.pixelInset.y * GlobalVariables.GetHeightProporsion();
			break;
		}
		
		// Example in Vertical mode: inset (10, 20, 100, 50) with a height proportion of 2 becomes
		// (20, 40, 200, 100).
		guiTexture.pixelInset=new Rect(newPosX,newPosY,newWidth,newHeight);
	}
}
