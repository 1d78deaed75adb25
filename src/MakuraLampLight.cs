/*
 * Drives the lamp's light, glow and eye-spawn radius from a light level of 0 to 100. While
 * dischargeLight is set and the game is not paused, Update drains the level at dischargingValue
 * per second and eases a smoothed copy toward it. The shortfall below percLightTurnOff then sets
 * the sphere radius, light range, intensity, height, lantern emission and eye count. Charge and
 * GotOneLamp refill the level, and after the player-death notification nothing updates.
 */
using UnityEngine;

public class MakuraLampLight : MonoBehaviour
{
	public Light		 		lampLight;
	public Renderer				lanternsLight;
	public SphereCollider		whiteEyesLimit;
	public   bool		 		dischargeLight	= false;
	public   EyesControl		eyesControl;
	
	private	 bool				playerDead;
	
	private  bool		 		gamePause;
	
	private  float		 		dischargingValue = 2.5f;
	
	private float   			lightLevel 		= 100.0f;
	private float   			lightLevelLerp	= 100.0f;
	
	private float				percLightTurnOff = 80;
	
	private float				maxDistanceEyesRespawn	= 18.0f;
	private int					numEyes					= 0;
	private float				minDistanceEyesRespawn	= 2.0f;
	private float				percDistEyes;
	
	void Awake ()
	{
		NotificationCentre.AddObserver(this,"PlayerDie");
		NotificationCentre.AddObserver(this,"GotOneLamp");
		NotificationCentre.AddObserver(this,"GamePause");
		NotificationCentre.AddObserver(this,"GamePlaying");
		// Radius lost per point of darkness: (18 - 2) / 80 = 0.2.
		percDistEyes = (maxDistanceEyesRespawn - minDistanceEyesRespawn) / percLightTurnOff;
	}
	
	void Update ()
	{
		if(playerDead)
			return;
		
		if(dischargeLight && !gamePause)
			Discharge(dischargingValue * Time.deltaTime);
		
		lightLevelLerp = Mathf.Lerp(lightLevelLerp,lightLevel,Time.deltaTime * 2);
		
		// Darkness runs from 0 to 80 in practice. It is 0 at a level of 80 or more and 80 at level
		// 0, so the radius goes from 18 down to 2.
		float lightLevelPer = Mathf.Clamp(percLightTurnOff - lightLevelLerp,0,100);
		
		whiteEyesLimit.radius = maxDistanceEyesRespawn - (lightLevelPer * percDistEyes);
		
		lampLight.range = whiteEyesLimit.radius - 2.0f;
		
		lampLight.intensity = 1.0f + Mathf.Pow(lightLevelPer,2) * 0.00024f;
		
		lampLight.transform.localPosition = new Vector3(0.0f,2.5f - lightLevelPer * 0.01875f,0.9f);
		
		lanternsLight.material.SetFloat("_EmissiveIntensity",1.2f - 0.009f * lightLevelPer);
		
		// At full darkness the radius reaches 2, below the 2.05 limit, so the collider is
		// disabled.
		if(whiteEyesLimit.radius < minDistanceEyesRespawn + 0.05f)
			whiteEyesLimit.enabled = false;
		else if(!whiteEyesLimit.enabled)
			whiteEyesLimit.enabled = true;
		
		// One eye per 10 points of darkness, rounded up, so darkness 25 gives 3 eyes and the
		// maximum is 8. EyesControl is told only when the count changes.
		int newNumEyes = Mathf.CeilToInt(lightLevelPer * 0.10f);
		if(numEyes != newNumEyes)
		{
			eyesControl.NumberOfEyes(newNumEyes);
			numEyes = newNumEyes;
		}
	}
	
	void Discharge (float percentage)
	{
		if(playerDead)
			return;

		lightLevel -= percentage;
		if(lightLevel <= 0)
			lightLevel = 0;
	}
	
	public void Charge (float percentage)
	{
		if(playerDead)
			return;

		lightLevel += percentage;
		if(lightLevel > 100)
			lightLevel = 100;
	}
	
	void GamePause ()
	{
		gamePause = true;
	}
	
	void GamePlaying ()
	{
		gamePause = false;
	}
	
	void PlayerDie ()
	{
		playerDead = true;
	}
	
	public void GotOneLamp ()
	{
		Charge(100f);
	}

}
