/*
 * Marks a floor tile that builds its ground pieces when the main camera's trigger enters and
 * removes them after the camera leaves. The first entry asks GroundGenerator for the path, ten
 * spike plants, each enabled extra and one pick from each random list. Later entries reuse the
 * same floor while it still exists. On exit the floor is hidden at once and destroyed five seconds
 * later, unless the camera returns first.
 */
using UnityEngine;
using System.Collections;

public class FloorPointControl : MonoBehaviour {
	
	public GroundGenerator floorGenerator;
	public GroundGenerator.PathShapes pathShape;
	
	public bool generateCarnivPlants;
	
	public bool generateFloatingTrunks;
	
	public bool generateTreasure;
	
	public bool generateRawCoins;
	
	public bool generateDirection = true;
	
	public enum RandomGM {
		None,
		CarnivPlants,
		FloatingTrunks,
		Treasure,
		RawCoins,
	}
	
	public RandomGM[] firstRandomGM;
	public RandomGM[] secondRandomGM;
	
	private GameObject myFloor;
	
	void Awake() {
		// Solid 20 by 20 slab whose top face sits at this object's origin, spanning y from -1 to
		// 0.
		BoxCollider floorCol = gameObject.AddComponent<BoxCollider>();
		floorCol.isTrigger = false;
		floorCol.center = new Vector3(0, -0.5f, 0);
		floorCol.size = new Vector3(20, 1, 20);
		
		floorGenerator.GetGoblinTrigger(transform, pathShape);
	}
	
	void GenerateFloor() {
		
		// Once DestroyObject has run, Unity's null comparison is true, so a returning camera
		// builds a fresh floor.
		if(myFloor == null) {
			myFloor = floorGenerator.GetPath(transform, pathShape);
			
			floorGenerator.GetSpikePlants(myFloor.transform, 10);
			
			if(generateCarnivPlants) {
				floorGenerator.GetCarnivorousPlants(myFloor.transform);
			}
			
			if(generateFloatingTrunks) {
				floorGenerator.GetFloatingTrunksArea(myFloor.transform, transform.rotation);
			}
			
			if(generateTreasure) {	
				floorGenerator.GetTreasure(myFloor.transform);
			}
			
			if(generateRawCoins) {
				floorGenerator.GetRawCoins(myFloor.transform);
			}
			
			if(generateDirection) {
				floorGenerator.GetDirections(myFloor.transform, transform.rotation);
			}
			
			GenerateRandomGM(firstRandomGM);
			GenerateRandomGM(secondRandomGM);
			
		} else {
			myFloor.SetActive(true);
			// Cancels a pending destroy; stopping by name works because the coroutine was started
			// by name.
			StopCoroutine("DestroyFloor");
		}	
	}
	
	void OnTriggerEnter(Collider collider) {
		
		if(collider.CompareTag("MainCamera")) {
			GenerateFloor();
		}
		
	}
		
	void OnTriggerExit(Collider collider) {
	
		if(collider.CompareTag("MainCamera")) {
			// Stopping first keeps only one destroy countdown running.
			StopCoroutine("DestroyFloor");
			StartCoroutine("DestroyFloor");
		}
	}
	
	IEnumerator DestroyFloor() {
		
		myFloor.SetActive(false);
		
		yield return new WaitForSeconds(5);
		
		DestroyObject(myFloor);
	}
		
	/// <summary>
	/// Picks one entry uniformly. An empty array and a None entry add nothing, and repeating an
	/// entry weights it: [None, Treasure, Treasure] gives treasure two times in three.
	/// </summary>
	private void GenerateRandomGM(RandomGM[] randomGOs) {
		
		if(randomGOs.Length > 0) {
			RandomGM randGM;
			randGM = randomGOs[Random.Range(0, randomGOs.Length)];
		
			switch(randGM) {
				case RandomGM.CarnivPlants:
					floorGenerator.GetCarnivorousPlants(myFloor.transform);
					break;
			
				case RandomGM.FloatingTrunks:
					floorGenerator.GetFloatingTrunksArea(myFloor.transform, transform.rotation);
					break;
			
				case RandomGM.Treasure:
					floorGenerator.GetTreasure(myFloor.transform);
					break;
			
				case RandomGM.RawCoins:
					floorGenerator.GetRawCoins(myFloor.transform);
					break;
			
				default:
					break;
			}
		}
	}
}
