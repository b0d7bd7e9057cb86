/*
 * Counts down a flag-capture timer while the player stays in this trigger and resets it to 60 on
 * leaving. At zero it raises the saved "NextLavel" to CoreLavelTime if lower and loads scene 3.
 */
using UnityEngine;

public class L3finishTime : MonoBehaviour {
	public GUIText guiTime;
	public float Dtime = 60;
	public int CoreLavelTime = 5;
	// Use this for initialization
	void Start () {
		guiTime.guiText.enabled = false;
	}
	
	void OnTriggerStay(Collider other){
		if(other.CompareTag("Player")){
			if(Dtime <= 60){
				guiTime.guiText.enabled = true;
				guiTime.text = "Захват флага: " + Mathf.Round(Dtime);
				Dtime -= 1 * Time.deltaTime;
			}
			if(Dtime <= 0){
				Dtime = 0;
				if(PlayerPrefs.GetInt("NextLavel") < CoreLavelTime){
					PlayerPrefs.SetInt("NextLavel", CoreLavelTime);
				}
				Application.LoadLevel(3);
			}
		}
	}
	void OnTriggerExit(Collider other){
		if(other.CompareTag("Player")){
			guiTime.guiText.enabled = false;
			Dtime = 60;
		}
	}
}
