using UnityEngine;

/// <summary>
/// Counts down while a "Unit" stays in the trigger; the last one leaving resets to 60, and reaching
/// 0 records progress and loads scene 4.
/// </summary>
public class L8finishTime : MonoBehaviour {

	public GUIText guiTime;
	public float Dtime = 60;
	public int CoreLavelTime = 8;
	// The moment already counted, so units inside together count each moment once.
	float countedTime = -1;
	void Start () {
		guiTime.guiText.enabled =false;
	}

	void OnTriggerStay(Collider other) {
		if (other.CompareTag ("Unit")) {
			if (Dtime <= 60 && countedTime != Time.time){
				countedTime = Time.time;
				guiTime.guiText.enabled =true;
				guiTime.text = "Захват флага: " + Mathf.Round (Dtime);
				Dtime -= 1*Time.deltaTime;}
			if (Dtime <= 0){
				Dtime = 0;
				// Only raises the saved level, so replaying an earlier stage never lowers
				// progress.
				if(PlayerPrefs.GetInt("NextLavel")<CoreLavelTime){
				PlayerPrefs.SetInt("NextLavel", CoreLavelTime);}
				Application.LoadLevel (4);
			}
		}
	}

	void OnTriggerExit(Collider other) {
		// Another unit that counted this moment still holds the flag.
		if (other.CompareTag ("Unit") && countedTime != Time.time) {
			guiTime.guiText.enabled =false;
			Dtime = 60;
		}
	}
}
