/*
 * Shows a timed loading bar while a scene loads in the background, and a click releases that
 * scene; Start also picks which language's six objects are visible.
 */
using UnityEngine;

public class L8LoadLavels : MonoBehaviour {
	
	public GUISkin load;
	AsyncOperation AsOP;
	float progresLoading=0;
	int RoundLoading=0;
	public bool buttonLoad=false;
	public Transform buttonTexture;
	public GameObject Rus1;
	public GameObject Rus2;
	public GameObject Rus3;
	public GameObject Rus4;
	public GameObject Rus5;
	public GameObject Rus6;
	public GameObject Eng1;
	public GameObject Eng2;
	public GameObject Eng3;
	public GameObject Eng4;
	public GameObject Eng5;
	public GameObject Eng6;

	void Start () {
		buttonTexture.guiTexture.enabled=false;
		if(PlayerPrefs.GetInt("Lavel")==10){
			// Scene 20 loads only when the saved level is 10, held from activating until
			// OnMouseUp. Otherwise AsOP stays null and OnGUI draws no bar.
			AsOP=Application.LoadLevelAsync(20);
			AsOP.allowSceneActivation=false;
		}
		// Language 0 shows English and hides Russian, 1 does the reverse, and any other value
		// leaves the scene's setup.
		if(PlayerPrefs.GetInt("LavelLang")==0){
			Eng1.SetActive(true);
			Eng2.SetActive(true);
			Eng3.SetActive(true);
			Eng4.SetActive(true);
			Eng5.SetActive(true);
			Eng6.SetActive(true);
			Rus1.SetActive(false);
			Rus2.SetActive(false);
			Rus3.SetActive(false);
			Rus4.SetActive(false);
			Rus5.SetActive(false);
			Rus6.SetActive(false);
		}
		if(PlayerPrefs.GetInt("LavelLang")==1){
			Eng1.SetActive(false);
			Eng2.SetActive(false);
			Eng3.SetActive(false);
			Eng4.SetActive(false);
			Eng5.SetActive(false);
			Eng6.SetActive(false);
			Rus1.SetActive(true);
			Rus2.SetActive(true);
			Rus3.SetActive(true);
			Rus4.SetActive(true);
			Rus5.SetActive(true);
			Rus6.SetActive(true);
		}
	}

	void OnMouseUp(){
		if(buttonLoad==true){
			AsOP.allowSceneActivation=true;
		}
	}

	void OnGUI () {
		GUI.skin=load;
		// Counting only on Repaint gives 25 units per second, so the bar passes 100 in about four
		// seconds.
		if(progresLoading<=100&&Event.current.type==EventType.Repaint){
			progresLoading=progresLoading+(Time.deltaTime*25);
			RoundLoading=Mathf.RoundToInt(progresLoading);
		}
		// The button appears once the load is past 0.8 and the timed bar is nearly full.
		if(AsOP!=null && AsOP.progress>0.8f && RoundLoading>98){
			buttonTexture.guiTexture.enabled=true;
		}
		if(AsOP!=null){
			Rect BoxB = new Rect (Screen.width/2-50f, (Screen.height/2+200), 100f, 20f);
			// Fill width is RoundLoading pixels inside a 100-pixel frame.
			GUI.Box(new Rect(Screen.width/2-50f, (Screen.height/2+200), 1f*RoundLoading, 20f)," ",GUI.skin.GetStyle("xpEnemy"));
			GUI.Box (BoxB, " ", GUI.skin.GetStyle ("bar"));
		}
	}

}
