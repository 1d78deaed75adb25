/*
 * Eases this transform toward a point backPosition behind and upPosition above the player, which
 * is found by tag. It then aims at a point targetHeight up the player's up axis. UpdatePosition
 * only stores the three values, so new offsets take effect from the next Update.
 */
using UnityEngine;

public class CameraPositionNew : MonoBehaviour 
{
	//local position
	public float backPosition;
	public float upPosition;
	
	//rotation angle target
	public float targetHeight;
	
	private Transform makuraRef;
	
	//----
	void Awake () 
	{
		makuraRef = GameObject.FindGameObjectWithTag("makuraPlayer").GetComponent<Transform>();
		
		UpdatePosition(2.2f, 1.4f, 0.9f);//behind, up, height target
	}
	
	//---
	void Update () 
	{
		//--
		base.transform.position = Vector3.Lerp(base.transform.position, makuraRef.position - (makuraRef.forward * backPosition) + (makuraRef.up * upPosition), Time.deltaTime*5);
		//--
		base.transform.LookAt(makuraRef.position + (makuraRef.up * targetHeight), makuraRef.up);
	}
	
	//--- Update camera component values
	public void  UpdatePosition ( float back,   float up,   float height )
	{
		backPosition = back;
		upPosition = up;
		targetHeight = height;
	}
}
