/*
 * Shows a timed loading bar and a language-matched set of scene objects while another scene loads
 * in the background. Start begins loading scene 18 only when saved "Lavel" is 9, and holds its
 * activation. OnGUI fills the bar and reveals the button texture. OnMouseUp then lets the held
 * scene replace this one.
 */
using UnityEngine;

public class L7LoadLavels : MonoBehaviour {
	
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
		buttonTexture.guiTexture.enabled=false;
		
		if (PlayerPrefs.GetInt("Lavel")==9)
		{
		AsOP = Application.LoadLevelAsync(18);
		// Holding activation keeps the loaded scene waiting until the mouse-up releases it.
		AsOP.allowSceneActivation=false;
		}
		
		
		if (PlayerPrefs.GetInt("LavelLang") == 0)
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

		if (PlayerPrefs.GetInt("LavelLang") == 1)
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
	
	void OnMouseUp(){
		
		if (buttonLoad==true){
		
		AsOP.allowSceneActivation=true;
		
		
		}
		
	}
	
	
	void OnGUI()
	{
		GUI.skin=load;
		
		// OnGUI runs several times per frame, so counting only Repaint events adds 25 per second;
		// after 2 s the value is 50.
		if (progresLoading<=100&&Event.current.type==EventType.Repaint)
		{
		progresLoading+=Time.deltaTime*25;
		RoundLoading=Mathf.RoundToInt(progresLoading);
		}
		
		// Unity stops progress at 0.9 while activation is held, so above 0.8 means loading is
		// done.
		if (AsOP!=null && AsOP.progress>0.8f && RoundLoading>98){
		
		buttonTexture.guiTexture.enabled=true;
		
		}
		
		if (AsOP!=null)
		{
		Rect ProgresBar = new Rect(Screen.width/2-50,Screen.height/2+200,100,20);
		 // Fill width is RoundLoading pixels, so 50 fills half of the 100-pixel frame drawn next.
		 GUI.Box(new Rect(Screen.width/2-50,Screen.height/2+200,1*RoundLoading,20)," ",GUI.skin.GetStyle("xpEnemy"));
		 GUI.Box(ProgresBar," ",GUI.skin.GetStyle("bar"));
		}

	}
	
}
