/*
 * Shows the first of two GUI textures and swaps to the second when an Amm-tagged collider enters
 * this trigger.
 */
using UnityEngine;

public class DamagB : MonoBehaviour {
	public Transform BTabPer1;
	public Transform BTabPer2; 
	
	void Start () {
		BTabPer1.guiTexture.enabled = true;
		BTabPer2.guiTexture.enabled = false;
	}
	
	void OnTriggerEnter(Collider other){  
		if(other.collider.tag == "Amm") {
			// The swap is one-way; nothing here switches back.
			BTabPer1.guiTexture.enabled = false;
			BTabPer2.guiTexture.enabled = true;
			print("Попал Башня");
		}
	}
}
