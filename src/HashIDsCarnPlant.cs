/*
 * Caches the Animator hash of the "CarnPlant GetHurt" name once in Awake.
 */
using UnityEngine;

public class HashIDsCarnPlant : MonoBehaviour
{
	[System.NonSerialized] public int getHurt;
	
	void Awake ()
	{
		getHurt = Animator.StringToHash("CarnPlant GetHurt");
	}
}
