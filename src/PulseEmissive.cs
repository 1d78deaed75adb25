/*
 * Pulses the material's emissive intensity between 0 and 1.1, completing one full cycle every 4.4
 * seconds.
 */
using UnityEngine;

public class PulseEmissive : MonoBehaviour
{
	void Update ()
	{
		renderer.material.SetFloat("_EmissiveIntensity",Mathf.PingPong(Time.time * 0.5f,1.1f));
	}
}
