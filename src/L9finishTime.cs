using UnityEngine;

public class L9finishTime : MonoBehaviour {
	
	public GUIText guiTime;//Ссылка
	public float Dtime = 180; // Время на захват	
	public int CoreLavelTime = 11; // номер перехода Указывать вручную!
	
	void Start () 
	{
		guiTime.guiText.enabled = false;//Выключить GUItext
	}
	
	void OnTriggerStay (Collider other) 
	{ 
		if (other.CompareTag("Player"))
		{
			// Counts down only while inside; leaving resets to 180, so capture must be held
			// continuously.
			if( Dtime <= 180)
			{
				guiTime.guiText.enabled = true;
				guiTime.text = "Захват флага: "+Mathf.Round(Dtime);
				Dtime = Dtime - 1*Time.deltaTime;
			}
			if(Dtime <= 0)
			{
				Dtime = 0;
				// Only raises the saved unlock, never lowers progress already earned.
				if(PlayerPrefs.GetInt("NextLavel")<CoreLavelTime)
				{
					PlayerPrefs.SetInt("NextLavel", CoreLavelTime);
				}
				// Scene index 3 is the victory screen.
				Application.LoadLevel(3); //Level Go menu
			}
		}
	}
	
	void OnTriggerExit (Collider other) 
	{ 
		if (other.CompareTag("Player"))
		{
			guiTime.guiText.enabled = false;
			Dtime = 180;
		}
	}
	
}
