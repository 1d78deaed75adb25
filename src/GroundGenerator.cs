/*
 * Instantiates the prefabs that make up a floor tile and parents each one under the given
 * transform, so destroying that transform destroys them too. GetPath chooses and rotates the path
 * prefab by shape. The other Get methods scatter plants, signs, treasure, coins, lights and trunk
 * areas at random offsets. The number and colour of carnivorous plants follow the difficulty from
 * the ForestControls found through the GameController tag.
 */
using UnityEngine;

public class GroundGenerator : MonoBehaviour {
	
	public GameObject pathStraight;
	public GameObject pathL;
	public GameObject pathT;
	public GameObject pathClosed;
	
	public GameObject[] spikePlants;
	public GameObject carnivorousPlants;
	
	public GameObject lightGM;
	
	public GameObject floatingTrunksGroundGM;
	
	public GameObject directionSign;
	
	public GameObject treasureGM;
	
	public GameObject rawCoinsGM;
	
	public GameObject goblinTurnTrigger;
	
	/// <summary>
	/// Centres of the four quarters of a tile, offset 4 along x and 5 along z; each spike plant
	/// starts from one of these.
	/// </summary>
	private Vector3[] groundPositions = new Vector3[] {
		new Vector3(4, 0, 5),
		new Vector3(4, 0, -5),
		new Vector3(-4, 0, -5),
		new Vector3(-4, 0, 5),
	};
	
	public enum PathShapes {
		Straight,
		Left,
		Right,
		TLeft,
		TRight,
		Closed,
	}
	
	private ForestControls forestControl;
	
	void Awake() {
		forestControl = GameObject.FindGameObjectWithTag("GameController").GetComponent<ForestControls>();
	}

	public void GetTreasure(Transform transf) {
		GameObject tempGO;
		tempGO = Instantiate(treasureGM, transf.position + GetRandomPosition(4), Quaternion.identity) as GameObject;
		tempGO.transform.parent = transf;
		tempGO.transform.LookAt(transf);
	}
	
	public void GetRawCoins(Transform transf) {
		GameObject tempGO;
		tempGO = Instantiate(rawCoinsGM, transf.position, transf.rotation) as GameObject;
		tempGO.transform.parent = transf;
	}
	
	public void GetFloatingTrunksArea(Transform transf, Quaternion direction) {
		GameObject tempGO;
		tempGO = Instantiate(floatingTrunksGroundGM, transf.position, direction) as GameObject;
		tempGO.transform.parent = transf;
	}
	
	/// <summary>
	/// Only the Left and Right shapes get a turn trigger, yawed -90 or +90 degrees; other shapes
	/// create nothing.
	/// </summary>
	public void GetGoblinTrigger (Transform transf, PathShapes pathShape) {
		GameObject tempGO = null;
		switch(pathShape) {
				
			case PathShapes.Left:
				tempGO = Instantiate(goblinTurnTrigger, transf.position, transf.rotation) as GameObject;
				tempGO.transform.localEulerAngles += new Vector3(0, -90, 0);
				tempGO.transform.parent = transf;
				break;
		
			case PathShapes.Right:
				tempGO = Instantiate(goblinTurnTrigger, transf.position, transf.rotation) as GameObject;
				tempGO.transform.localEulerAngles += new Vector3(0, 90, 0);
				tempGO.transform.parent = transf;
				break;
		}
	}
	
	public GameObject GetPath (Transform transf, PathShapes pathShape) {
		
		GameObject tempGO = null;
		GameObject extraTempGO = null;
		
		// Angles are added before parenting, while local and world rotation still match, and
		// parenting keeps that world rotation.
		switch(pathShape) {
			
			case PathShapes.Closed:
				tempGO = Instantiate(pathClosed, transf.position, transf.rotation) as GameObject;
				tempGO.transform.parent = transf;
				break;
				
			case PathShapes.Straight:
				tempGO = Instantiate(pathStraight, transf.position, transf.rotation) as GameObject;
				tempGO.transform.parent = transf;
				break;
			
			// Left reuses the L-piece turned +90 degrees. Its turn trigger is yawed -90 and
			// parented under the path, so it is removed along with the path.
			case PathShapes.Left:
				tempGO = Instantiate(pathL, transf.position, transf.rotation) as GameObject;
				tempGO.transform.localEulerAngles += new Vector3(0, 90, 0);
				tempGO.transform.parent = transf;
				
				extraTempGO = Instantiate(goblinTurnTrigger, transf.position, transf.rotation) as GameObject;
				extraTempGO.transform.localEulerAngles += new Vector3(0, -90, 0);
				extraTempGO.transform.parent = tempGO.transform;
				break;
		
			case PathShapes.Right:
				tempGO = Instantiate(pathL, transf.position, transf.rotation) as GameObject;
				tempGO.transform.parent = transf;
				
				extraTempGO = Instantiate(goblinTurnTrigger, transf.position, transf.rotation) as GameObject;
				extraTempGO.transform.localEulerAngles += new Vector3(0, 90, 0);
				extraTempGO.transform.parent = tempGO.transform;
				break;
			
			// Both T-pieces use one prefab, turned -90 for TRight and +90 for TLeft.
			case PathShapes.TRight:
				tempGO = Instantiate(pathT, transf.position, transf.rotation) as GameObject;
				tempGO.transform.localEulerAngles += new Vector3(0, -90, 0);
				tempGO.transform.parent = transf;
				break;
			
			case PathShapes.TLeft:
				tempGO = Instantiate(pathT, transf.position, transf.rotation) as GameObject;
				tempGO.transform.localEulerAngles += new Vector3(0, 90, 0);
				tempGO.transform.parent = transf;
				break;
		}
		
		return tempGO;
	}
	
	public void GetDirections (Transform transf, Quaternion direction) {
		GameObject tempGO;
	
		tempGO = Instantiate(directionSign, transf.position, direction) as GameObject;
		// Moves the sign 2 to 3 units along its own right and 8.5 to 9.5 units back, then tilts it
		// by up to 10 degrees on each axis.
		tempGO.transform.position += tempGO.transform.right * Random.Range(2f, 3f) + tempGO.transform.forward * -Random.Range(8.5f, 9.5f);
		tempGO.transform.localEulerAngles += new Vector3(Random.Range(-10f, 10f), Random.Range(-10f, 10f), Random.Range(-10f, 10f));
		tempGO.transform.parent = transf;
	}
		
	public void GetLight (Transform transf) {
	
		Vector3 lightPos = transf.position + GetRandomPosition(2);
		
		GameObject tempGO;
		tempGO = Instantiate(lightGM, lightPos, transf.rotation) as GameObject;
		tempGO.transform.parent = transf;
	}
	
	public void GetSpikePlants (Transform transf, int numberOf) {
		
		// Each plant lands within 2 units of a random quarter centre, with a random yaw. For
		// example, quarter (4,0,5) gives x between 2 and 6 and z between 3 and 7.
		for(int i = 0; i < numberOf; i++) {
			// Integer Range excludes the upper bound, so every index is valid for a non-empty
			// array.
			int randomPlant = Random.Range(0, spikePlants.Length);
			Vector3 finalPosition = transf.position + groundPositions[Random.Range(0, 4)] + GetRandomPosition(2);
			Quaternion plantRot = Quaternion.Euler(0, Random.Range(0f, 360f), 0);
			
			GameObject temp2GO;
			temp2GO = Instantiate(spikePlants[randomPlant], finalPosition, plantRot) as GameObject;
			temp2GO.transform.parent = transf;	
		}
	}
	
	/// <summary>
	/// Difficulty maps to plants as follows: 0 gives one normal, 1 two normal, 2 two normal and one
	/// blue, 3 one normal and two blue, 4 three blue, and any other value four blue.
	/// </summary>
	public void GetCarnivorousPlants (Transform transf) {
		
		switch(forestControl.GetGameDifficulty()) {
				
			case 0: GenerateCarnPlant(transf, 1, false); break;
			case 1: GenerateCarnPlant(transf, 2, false); break;
			case 2:
				GenerateCarnPlant(transf, 2, false);
				GenerateCarnPlant(transf, 1, true);
				break;
			case 3:
				GenerateCarnPlant(transf, 1, false);
				GenerateCarnPlant(transf, 2, true);
				break;
			case 4: GenerateCarnPlant(transf, 3, true); break;
			default: GenerateCarnPlant(transf, 4, true); break; 
		}
	}
		
	private void GenerateCarnPlant(Transform transf, int numberOf, bool bluePlant) {
		for(int i = 0; i < numberOf; i++) 
		{
			// Spreads plants up to 5 units along the tile's forward axis, plus up to 3.5 on world
			// x and z.
			Vector3 finalPosition = transf.position + (transf.forward * Random.Range(-5f, 5f)) + GetRandomPosition(3.5f);
			Quaternion plantRot = Quaternion.Euler(0, Random.Range(0f, 360f), 0);
			
			GameObject temp2GO;
			temp2GO = Instantiate(carnivorousPlants, finalPosition, plantRot) as GameObject;
			
			if(bluePlant) {
				temp2GO.GetComponent<CarnivorousPlantAttack>().SetBluePlant();
			}
			
			temp2GO.transform.parent = transf;	
		}
	}
	
	/// <summary>
	/// Flat offset on x and z only, each within plus or minus the given range; y is always 0.
	/// </summary>
	private Vector3 GetRandomPosition(float maxValueRange) {
		
		Vector3 newPos = new Vector3(Random.Range(-maxValueRange, maxValueRange), 0, Random.Range(-maxValueRange, maxValueRange));
		return newPos;
	} 
}
