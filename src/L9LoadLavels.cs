/*
 * Preloads scene 22 when the saved "Lavel" is 11, holding activation until this object is clicked,
 * and shows the Eng or Rus objects by the saved "LavelLang". OnGUI raises a timed counter and
 * draws a bar from it; once the real load passes 0.8 and the counter passes 98, the button texture
 * shows and OnMouseUp lets the scene switch in.
 */
using UnityEngine;

public class L9LoadLavels : MonoBehaviour {
	public GUISkin load;
	private AsyncOperation AsOP;
	private float progresLoading;
	private int RoundLoading;
	public bool buttonLoad;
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
		buttonTexture.guiTexture.enabled = false;
		if (PlayerPrefs.GetInt ("Lavel") == 11) {
			AsOP = Application.LoadLevelAsync (22);
			AsOP.allowSceneActivation = false;
		}
		if (PlayerPrefs.GetInt ("LavelLang") == 0) 
		{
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
		if (PlayerPrefs.GetInt ("LavelLang") == 1) 
		{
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

	void OnMouseUp () {
		if (buttonLoad == true && AsOP != null) {
			AsOP.allowSceneActivation = true;		
		}
	}
	void OnGUI () {
		GUI.skin = load;
		// Counting only on Repaint gives one step per frame, since OnGUI runs several times a
		// frame; at 25 per second it passes 98 in about four seconds.
		if (progresLoading <= 100 && Event.current.type == EventType.Repaint) {
			progresLoading += Time.deltaTime * 25;
			RoundLoading = Mathf.RoundToInt (progresLoading);
		}
		// Held activation stops progress at 0.9, so 0.8 means loading is done.
		if (AsOP != null && AsOP.progress > 0.8f && RoundLoading > 98) {
			buttonTexture.guiTexture.enabled =true;			
		}
		if (AsOP != null) {		
			Rect barPos = new Rect (Screen.width /2-50 , Screen.height /2 +200 , 100, 20);					
			GUI.Box (new Rect (Screen.width /2-50 , Screen.height /2 +200 , 1*RoundLoading, 20), " ",  load.GetStyle ("xpEnemy"));
			GUI.Box (barPos, " ",  load.GetStyle ("bar"));
		}
	}
}
