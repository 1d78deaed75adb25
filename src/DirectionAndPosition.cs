/*
 * Both classes place a GUI rectangle against a fixed 1280x800 layout, anchored at a corner, the
 * centre or the top centre chosen by location, then shifted by offsetBox. setPosition must run
 * before GetPosition, since until then rectPosition is an all-zero Rect. ScrollablBoxGUI also
 * keeps an inner rectangle at the origin sized by sizeBoxInside. PositionGUIText adds a style and
 * a way to read the rectangle moved down by a given amount.
 */
using UnityEngine;

[System.Serializable]
public class ScrollablBoxGUI {
	public enum Point {
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
		Center,
		TopCenter
	}
	
	public Point location;
	public Vector2 sizeBox = new Vector2(100,100);
	public Vector2 offsetBox = new Vector2(0,0);
	public Vector2 sizeBoxInside = new Vector2(100,100);
	
	private Rect rectPosition;
	private Rect rectBoxInside; 
	private Vector2 newSizeBox;
	
	/// <summary>
	/// Caches sizeBox and sizeBoxInside as they are now, so later edits to those fields only show
	/// after another call.
	/// </summary>
	public void setPosition(){
		this.newSizeBox=new Vector2(sizeBox.x,sizeBox.y);
		this.rectBoxInside=new Rect(0,0,sizeBoxInside.x,sizeBoxInside.y);
		switch(location) {
		case Point.TopLeft :
			// Set changes rectPosition in place because it is a field, not a property returning a
			// copy.
			rectPosition.Set(offsetBox.x, offsetBox.y, sizeBox.x, sizeBox.y);
			break;
		case Point.TopRight :
			// Right anchors subtract the width from 1280, e.g. width 100 and offset 0 give x 1180,
			// so the right edge sits at 1280.
			rectPosition.Set(1280-sizeBox.x+offsetBox.x, offsetBox.y, sizeBox.x, sizeBox.y);
			break;
		case Point.BottomLeft :
			rectPosition.Set(offsetBox.x, 800-sizeBox.y+offsetBox.y, sizeBox.x, sizeBox.y);
			break;
		case Point.BottomRight :
			rectPosition.Set(1280-sizeBox.x+offsetBox.x, 800-sizeBox.y+offsetBox.y, sizeBox.x, sizeBox.y);
			break;
		case Point.Center :
			// Centre subtracts half the size from 640 and 400, e.g. a 100x100 box gives x 590, y
			// 350.
			rectPosition.Set(640-sizeBox.x*0.5f+offsetBox.x, 400-sizeBox.y*0.5f+offsetBox.y, sizeBox.x, sizeBox.y);
			break;
		case Point.TopCenter :
			rectPosition.Set(640-sizeBox.x*0.5f+offsetBox.x, offsetBox.y, sizeBox.x, sizeBox.y);
			break;
		}
		
	}
	
	public Rect GetPosition ()
	{
		return rectPosition; 
	}
	
	/// <summary>
	/// Returns the width copied at the last setPosition, not the current sizeBox.x.
	/// </summary>
	public float GetSizeBoxX ()
	{
		return newSizeBox.x;
	}
	
	public Rect GetBoxInside ()
	{
		return rectBoxInside; 
	}

}


[System.Serializable]
public class PositionGUIText {
	public enum Point {
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
		Center,
		TopCenter
	}
	
	public Point location;
	public GUIStyle textStyle;
	public Vector2 sizeBox = new Vector2(100,100);
	public Vector2 offsetBox = new Vector2(0,0);
	
	private Rect rectPosition;
	
	public void setPosition(){
		switch(location) {
		case Point.TopLeft :
			rectPosition.Set(offsetBox.x, offsetBox.y, sizeBox.x, sizeBox.y);
			break;
		case Point.TopRight :
			rectPosition.Set(1280-sizeBox.x+offsetBox.x, offsetBox.y, sizeBox.x, sizeBox.y);
			break;
		case Point.BottomLeft :
			rectPosition.Set(offsetBox.x, 800-sizeBox.y+offsetBox.y, sizeBox.x, sizeBox.y);
			break;
		case Point.BottomRight :
			rectPosition.Set(1280-sizeBox.x+offsetBox.x, 800-sizeBox.y+offsetBox.y, sizeBox.x, sizeBox.y);
			break;
		case Point.Center :
			rectPosition.Set(640-sizeBox.x*0.5f+offsetBox.x, 400-sizeBox.y*0.5f+offsetBox.y, sizeBox.x, sizeBox.y);
			break;
		case Point.TopCenter :
			rectPosition.Set(640-sizeBox.x*0.5f+offsetBox.x, offsetBox.y, sizeBox.x, sizeBox.y);
			break;
		}
		
	}
	
	public Rect GetPosition ()
	{
		return rectPosition; 
	}
	
	/// <summary>
	/// Builds a new Rect with y increased by offset; the stored rectPosition is left unchanged.
	/// </summary>
	public Rect GetPositionVerticalOffset (float offset)
	{
		return new Rect(rectPosition.x, rectPosition.y+offset, rectPosition.width, rectPosition.height); 
	}

}
