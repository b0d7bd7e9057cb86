/*
 * Starts with the first GUI texture visible and replaces it with the second once an Amm-tagged
 * collider enters this trigger.
 */
using UnityEngine;

public class DamagC : MonoBehaviour {
	public Transform CTabPer1;
	public Transform CTabPer2;
	
	void Start () {
		CTabPer1.guiTexture.enabled = true;
		CTabPer2.guiTexture.enabled = false;
	}

	
	void OnTriggerEnter(Collider other){
		if(other.collider.tag == "Amm") {
			// Later hits set the same states again, so repeats change nothing.
			CTabPer1.guiTexture.enabled = false;
			CTabPer2.guiTexture.enabled = true;
			print("Попал Корпус");
		}
	}
}
