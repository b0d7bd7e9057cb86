/*
 * Swaps the visible GUI texture from the first to the second when a collider tagged Amm enters
 * this object's trigger.
 */
using UnityEngine;

public class DamagTrack : MonoBehaviour {
	public Transform TrTabPer1;
	public Transform TrTabPer2;
	
	void Start () {
		// Start fixes the initial states, whatever the inspector held.
		TrTabPer1.guiTexture.enabled = true;
		TrTabPer2.guiTexture.enabled = false;
	}
	
	void OnTriggerEnter(Collider other){
		if(other.collider.tag == "Amm") {
			TrTabPer1.guiTexture.enabled = false;
			TrTabPer2.guiTexture.enabled = true;
			print("Попал Гусеницу");
		}
	}

}
