using UnityEngine;

public class L7finishTime : MonoBehaviour {
public float Dtime= 60;
public int CoreLavelTime=8;
// The moment already counted, so units inside together count each moment once.
float countedTime=-1;
public GUIText guiTime;

// Use this for initialization
void Start () {
guiTime.guiText.enabled=false;
}

void OnTriggerStay(Collider other)
{
	if (other.CompareTag("Unit"))
	{
		// The timer shows and counts down while a unit stays in the zone; 60 seconds of capture
		// unlocks level CoreLavelTime.
		if (Dtime<=60 && countedTime!=Time.time)
		{
		countedTime=Time.time;
		guiTime.guiText.enabled=true;
		guiTime.text="Захват флага: "+Mathf.Round(Dtime);
		Dtime-=1*Time.deltaTime;
		}
		if (Dtime<=0)
		{
		Dtime=0;
				// NextLavel only ever rises, so finishing an earlier level never locks out later
				// ones.
				if (PlayerPrefs.GetInt("NextLavel")<CoreLavelTime)
				{
				PlayerPrefs.SetInt("NextLavel",CoreLavelTime);
				}
		Application.LoadLevel(4);
		}
	}
}

void OnTriggerExit(Collider other)
{
   // Another unit that counted this moment still holds the flag.
   if(other.CompareTag("Unit") && countedTime!=Time.time)
 {
guiTime.guiText.enabled=false;
// Leaving the zone resets the capture to a full 60 seconds.
Dtime=60;
 }
}
}
