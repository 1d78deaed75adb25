/*
 * Eases this transform toward makuraRef's position and rotation every frame. UpdatePosition moves
 * makuraRef to a local offset and pitch and stores the values in the public fields. Awake calls
 * UpdatePosition, so makuraRef must already be assigned.
 */
using UnityEngine;

public class CameraPosition : MonoBehaviour 
{
	//local position
	public float backPosition;
	public float upPosition;
	
	//rotation angle target
	public float targetHeight;

	public Transform makuraRef;
	
	//----
	void Awake () 
	{
		UpdatePosition(-2.2f, 1.4f, 10);//behind, up, height target
	}
	
	//---
	void Update () 
	{
		base.transform.position = Vector3.Lerp(base.transform.position, makuraRef.position, Time.deltaTime*10);
		base.transform.rotation = Quaternion.Lerp(base.transform.rotation, makuraRef.rotation, Time.deltaTime*10);
	}
	
	//--- Update camera component values
	public void  UpdatePosition ( float back,   float up,   float height )
	{
		makuraRef.localPosition = new Vector3(0, up, back);

		Vector3 tempTransRot = Vector3.zero;
		// Only pitch is replaced; yaw and roll keep makuraRef's current world values.
		tempTransRot.x = height;
		tempTransRot.y = makuraRef.eulerAngles.y;
		tempTransRot.z = makuraRef.eulerAngles.z;
		makuraRef.eulerAngles = tempTransRot;
		
		
		backPosition = back;
		upPosition = up;
		targetHeight = height;
	}
}
