/*
 * Hides the first GUI texture and shows the second when an Amm-tagged collider enters this
 * object's trigger.
 */
using UnityEngine;

public class DamagTrip : MonoBehaviour {
	public Transform TTabPer1;
	public Transform TTabPer2;
	
	void Start () {
		TTabPer1.guiTexture.enabled = true;
		TTabPer2.guiTexture.enabled = false;
	}
	
	void OnTriggerEnter(Collider other){
		if(other.collider.tag == "Amm") {
			// Only the Amm tag triggers the swap; other colliders are ignored.
			TTabPer1.guiTexture.enabled = false;
			TTabPer2.guiTexture.enabled = true;
			print("Попал Трипликс");
		}
	}
}
