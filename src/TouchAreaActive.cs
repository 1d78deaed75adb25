/*
 * Stores a touch rectangle given in layout units, scaled on each axis by the GlobalVariables
 * proportions.
 */
using UnityEngine;

public class TouchAreaActive {
	private Rect touchArea;

	public TouchAreaActive (float left, float top, float width, float height) {
		this.touchArea = new Rect(left, top, width, height);
		// Horizontal values use the width proportion, vertical the height, e.g. left 100 at 1.5
		// becomes 150.
		this.touchArea = new Rect(left*GlobalVariables.GetWidthProporsion(),
		                          top*GlobalVariables.GetHeightProporsion(),
		                          width*GlobalVariables.GetWidthProporsion(),
		                          height*GlobalVariables.GetHeightProporsion());
	}
	public Rect GetAreaActive () {
		return touchArea; 
	}
}
