using UnityEngine;

/// <summary>
/// Flag capture: staying in the zone for Dtime seconds unlocks level progress and loads scene 3.
/// </summary>
public class L6finishTime : MonoBehaviour {

    public GUIText guiTime;
    public float Dtime = 5.0f;
    public int CoreLavelTime = 8;
    // The moment already counted, so trucks inside together count each moment once.
    float countedTime = -1;
    
	// Use this for initialization
	void Start () {
	    guiTime.guiText.enabled = false;
	}
	void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("Transp"))
        {
            if(Dtime <= 5 && countedTime != Time.time)
            {    guiTime.guiText.enabled = true;
                    countedTime = Time.time;
                    guiTime.text =  "Захват флага: " + Mathf.Round(Dtime);
                    Dtime -= 1.0f * Time.deltaTime;}
            if (Dtime <= 0)
            {
                Dtime = 0;
                // The saved progress only rises, so replaying an earlier level never lowers it.
                if(PlayerPrefs.GetInt("NextLavel") < CoreLavelTime)                      
                   { PlayerPrefs.SetInt("NextLavel", CoreLavelTime);}
                    Application.LoadLevel(3);
            }
        }
        }
    void OnTriggerExit(Collider other)
        {
            // Another truck that counted this moment still holds the flag.
            if(other.CompareTag("Transp") && countedTime != Time.time)
            {
                guiTime.guiText.enabled = false;
                // Leaving the zone restarts the countdown from 5 seconds.
                Dtime = 5.0f;
            }
        }
}
