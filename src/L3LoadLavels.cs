/*
 * Loading screen that, when the saved "Lavel" key is 5, starts loading scene 10 in the background
 * with activation held back. It shows the Eng or Rus objects according to "LavelLang" (0 or 1).
 * OnGUI drives a timed bar and reveals the button texture once both the timer and the real load
 * are nearly done. A mouse-up on this object with buttonLoad set lets the scene activate.
 */
using UnityEngine;

public class L3LoadLavels : MonoBehaviour {
	public GUISkin load;
	private AsyncOperation AsOP;
	private float progresLoading = 0;
	private int RoundLoading = 0;
	public bool buttonLoad = false;
	public Transform buttonTexture;
	
	// uses Russian language
	public GameObject Rus1;
	public GameObject Rus2;
	public GameObject Rus3;
	public GameObject Rus4;
	public GameObject Rus5;
	
	// uses English language
	public GameObject Eng1;
	public GameObject Eng2;
	public GameObject Eng3;
	public GameObject Eng4;
	public GameObject Eng5;
	
	
	// Use this for initialization
	void Start () {
		buttonTexture.guiTexture.enabled = false;
		if(PlayerPrefs.GetInt("Lavel") == 5){
			AsOP = Application.LoadLevelAsync(10);
			AsOP.allowSceneActivation = false;
		}

		
		if(PlayerPrefs.GetInt("LavelLang") == 0){
			Eng1.SetActive(true);
			Eng2.SetActive(true);
			Eng3.SetActive(true);
			Eng4.SetActive(true);
			Eng5.SetActive(true);
			Rus1.SetActive(false);
			Rus2.SetActive(false);
			Rus3.SetActive(false);
			Rus4.SetActive(false);
			Rus5.SetActive(false);
		}
		if(PlayerPrefs.GetInt("LavelLang") == 1){
			Eng1.SetActive(false);
			Eng2.SetActive(false);
			Eng3.SetActive(false);
			Eng4.SetActive(false);
			Eng5.SetActive(false);
			Rus1.SetActive(true);
			Rus2.SetActive(true);
			Rus3.SetActive(true);
			Rus4.SetActive(true);
			Rus5.SetActive(true);
		}
	}
	

	void OnMouseUp () {
		if(buttonLoad){
			AsOP.allowSceneActivation = true;
		}
	}
	void OnGUI(){
		GUI.skin = load;
		
		// OnGUI runs for several events per frame, so counting only Repaint adds 25 per second;
		// RoundLoading passes 98 after about 3.9 seconds.
		if(progresLoading <= 100f && Event.current.type == EventType.Repaint){
			progresLoading += Time.deltaTime * 25;
			RoundLoading = Mathf.RoundToInt(progresLoading);
		}
		// A load held back from activation stops at 0.9 progress, so above 0.8 means it is ready.
		if(AsOP != null && AsOP.progress > 0.8f && RoundLoading > 98) {
			buttonTexture.guiTexture.enabled = true;
		}
		if(AsOP != null){
			Rect rectMix = new Rect(Screen.width / 2 - 50, Screen.height / 2 + 200, 100, 20);
			GUI.Box(new Rect(Screen.width / 2 - 50, Screen.height / 2 + 200 , 1 * RoundLoading, 20), " ", GUI.skin.GetStyle("xpEnemy"));
			GUI.Box(rectMix, " ", GUI.skin.GetStyle("bar"));
		}

	}
}
