/*
 * Caches the Animator hash of the base-layer idle state once in Awake.
 */
using UnityEngine;

public class HashIDsMakura : MonoBehaviour
{
	[System.NonSerialized] public int idle;
	
	void Awake()
	{
		idle = Animator.StringToHash("Base Layer.idle");
	}
}
