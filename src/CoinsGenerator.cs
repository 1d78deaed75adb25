/*
 * Splits a point total into coins worth 125, 25, 5 and 1, then spawns them one at a time from a
 * coroutine. Each coin gets a physics push and is parented under this object, and there is a
 * one-in-eight chance of a diamond at the end. GetCoin works separately: it places one coin, with
 * no push, under a given transform and returns it.
 */
using UnityEngine;
using System.Collections;

public class CoinsGenerator : MonoBehaviour {
	
	public GameObject coinGM;
	public GameObject diamondGM;
	/// <summary>
	/// Seconds between successive spawned coins.
	/// </summary>
	private float delayCoins = 0.25f;
	
	public void GetCoins (Transform startPoint, int points, bool direction) {
		// Greedy split, largest value first. Example: 180 gives one 125 (55 left) and two 25 (5
		// left); since 5 is not above 5, the remainder becomes five 1-coins.
		int num1Coin, num5Coins = 0, num25Coins = 0, num125Coins = 0;
		
		if(points > 125) {
			num125Coins = Mathf.FloorToInt(points * 0.008f);
			points -= num125Coins * 125;
		}
		
		if(points > 25) {
			num25Coins = Mathf.FloorToInt(points * 0.04f);
			points -= num25Coins * 25;
		}
		
		if(points > 5) {
			num5Coins = Mathf.FloorToInt(points * 0.2f);
			points -= num5Coins * 5;
		}
		
		num1Coin = points;
		
		StartCoroutine(GenerateCoins(startPoint, direction, num1Coin, num5Coins, num25Coins, num125Coins));
	}
	
	/// <summary>
	/// Spawns the lowest values first: all the 1s, then the 5s, 25s and 125s, with each spawn
	/// waiting for the delay.
	/// </summary>
	private IEnumerator GenerateCoins (Transform startPoint, bool direction, int num1Coin, int num5Coins, int num25Coins, int num125Coins) {
		while(num1Coin > 0) {
			GenerateSingleCoin(startPoint, 1, direction);
			num1Coin --;
			yield return new WaitForSeconds(delayCoins);
		}
		
		while(num5Coins > 0) {
			GenerateSingleCoin(startPoint, 5, direction);
			num5Coins --;
			yield return new WaitForSeconds(delayCoins);
		}
		
		while(num25Coins > 0) {
			GenerateSingleCoin(startPoint, 25, direction);
			num25Coins --;
			yield return new WaitForSeconds(delayCoins);
		}
		
		while(num125Coins > 0) {
			GenerateSingleCoin(startPoint, 125, direction);
			num125Coins --;
			yield return new WaitForSeconds(delayCoins);
		}
		
		// Integer Range excludes 8, so 4 is one of eight equally likely outcomes.
		if(Random.Range(0, 8) == 4) {
			GenerateDiamond(startPoint, direction);
		}
	}
	
	private void GenerateSingleCoin (Transform startPoint, int pointsValue, bool direction) {
		GameObject temp3GO;
		temp3GO = Instantiate(coinGM, startPoint.position, Quaternion.identity) as GameObject;
		temp3GO.GetComponent<CoinTrigger>().points = pointsValue;
		temp3GO.GetComponent<CoinTrigger>().autoSelfDestroy = true;
		temp3GO.transform.parent = transform;
		
		// True launches the coin along the start point's up axis with force 200. False sends it
		// mostly straight up with force 150 and a small random drift on x and z.
		if(direction) {
			temp3GO.rigidbody.AddForce(startPoint.up * 200);
		} else {
			temp3GO.rigidbody.AddForce(new Vector3(Random.Range(0, 0.7f), 150, Random.Range(0, 0.7f)));
		}
	}
	
	private void GenerateDiamond (Transform startPoint, bool direction) {
		GameObject tempGO;
		tempGO = Instantiate(diamondGM, startPoint.position, Quaternion.identity) as GameObject;
		tempGO.GetComponent<DiamondTrigger>().autoSelfDestroy = true;
		tempGO.transform.parent = transform;
		
		if(direction) {
			tempGO.rigidbody.AddForce(startPoint.up * 200);
		} else {
			tempGO.rigidbody.AddForce(new Vector3(Random.Range(0, 0.7f), 150, Random.Range(0, 0.7f)));
		}
	}

	/// <summary>
	/// Unlike the burst coins, this one keeps the given rotation, is not set to self-destroy and
	/// gets no force.
	/// </summary>
	public GameObject GetCoin(Transform trans, int pointsValue) {
		GameObject tempGO;
		tempGO = Instantiate(coinGM, trans.position, trans.rotation) as GameObject;
		tempGO.GetComponent<CoinTrigger>().points = pointsValue;
		tempGO.transform.parent = trans;
		return tempGO;
			
	}
		
}
