/*
 * Returns screen width relative to 1280 pixels and height relative to 800, so a 1920-wide screen
 * gives 1.5.
 */
using UnityEngine;

public class GlobalVariables {
	
	static float screenProporsion = 0.00078125f;	//1/1280
	static float screenProporsionHeight = 0.00125f;		//1/800

	public static float GetWidthProporsion(){
		return Screen.width*screenProporsion;
	}

	public static float GetHeightProporsion(){
		return Screen.height*screenProporsionHeight;
	}

}
