/*
 * Counts GotOneLamp notifications and shows the running total in this object's GUIText.
 */
using UnityEngine;

public class LampsCounter : MonoBehaviour {
	
	private int numberLamps;
	
	void Awake() {
		NotificationCentre.AddObserver(this, "GotOneLamp");
	}
	
	public void GotOneLamp() {
		numberLamps ++;
		guiText.text = numberLamps.ToString();
	}
	
	public int GetNumberLamps() {
		return numberLamps;
	}
}
