/*
 * Spawns a row of six coins from the CoinsGenerator, one unit apart along this object's forward
 * axis, with their sounds stopped.
 */
using UnityEngine;

public class RawCoins : MonoBehaviour {
	
	private CoinsGenerator coinsGenerator;
	
	private void Awake(){
		coinsGenerator = GameObject.FindGameObjectWithTag("coinsGenerator").GetComponent<CoinsGenerator>();
		
		TimeCounter timeCounter = GameObject.FindGameObjectWithTag("timeCounter").GetComponent<TimeCounter>();
	
		//generates 6 coins (-3 to 2) in a row along the forward direction
		for(int i=-3;i<3;i++){				
			
			// Value rises by 2 along the row plus the elapsed seconds: at 10 seconds, i = -3 gives
			// 12 and i = 2 gives 22.
			int coinValueNumber = ((i+4)*2)+timeCounter.GetSeconds();
			
			var coin = coinsGenerator.GetCoin(transform,coinValueNumber);
			
			coin.transform.position = transform.position+transform.forward*i;						
			
			coin.audio.Stop();
			
		}
		
	}
	

}
