/*
 * Shows a loading screen for the next scene. When the saved "Lavel" value is 6, Start begins
 * loading scene index 12 in the background and holds its activation. It also shows the Eng or Rus
 * text objects according to "LavelLang". OnGUI draws a bar driven by a timer rather than by real
 * load progress. Once that timer passes 98 and the load reports over 0.8, the button texture
 * appears. A mouse-up on this object then lets the new scene replace this one.
 */
using UnityEngine;

public class L4LoadLavels : MonoBehaviour
{
	public GUISkin load;
	/// <summary>
	/// Stays null unless Start saw "Lavel" equal to 6; OnGUI draws the bar only when it is set.
	/// </summary>
	AsyncOperation AsOP;
	/// <summary>
	/// Rises by 25 per second of repaint frames, so it reaches 100 in about four seconds whatever
	/// the load is doing.
	/// </summary>
	float progresLoading;
	
	/// <summary>
	/// Rounded timer value, used directly as the bar's fill width in pixels.
	/// </summary>
	int RoundLoading;
	
	
	public bool buttonLoad; // переменная для ожидания загрузки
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
	
	void Start () 
	{
        buttonTexture.guiTexture.enabled = false;
        
        if (PlayerPrefs.GetInt("Lavel")==6)
        {
		AsOP = Application.LoadLevelAsync(12);
		// Holding activation keeps this scene on screen until the click; meanwhile Unity's
		// progress stops at 0.9, so the 0.8 check in OnGUI can pass.
		AsOP.allowSceneActivation = false;
		}
		
		// Values other than 0 or 1 leave both text sets as they are in the scene.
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
	
	void OnMouseUp() // клик по кнопке
	{
		// buttonLoad is not set in this class, so it must already be true for the click to
		// activate the scene.
		if(buttonLoad)
		{
			AsOP.allowSceneActivation = true;	
		}
	}
	
	void OnGUI()
	{
	GUI.skin = load;
		
		// OnGUI runs several times per frame (layout, input, repaint), so counting only Repaint
		// advances the timer once per frame; at 60 fps that is about 0.42 per frame.
		if (progresLoading <= 100 && Event.current.type == EventType.Repaint) // рисуем количество в процентах
		{
			progresLoading += Time.deltaTime * 25;
			RoundLoading = Mathf.RoundToInt(progresLoading);
		}
		
		if (AsOP != null && AsOP.progress > 0.8f && RoundLoading > 98)
		{
		buttonTexture.guiTexture.enabled = true;
		}
		
		if (AsOP != null)
		{
			
		// The fill is drawn first and the 100 by 20 "bar" frame over it, 200 px below the screen
		// centre.
		Rect barShadRect = new Rect (Screen.width/2 - 50, Screen.height/2 + 200, 100 , 20);
    	GUI.Box (new Rect (Screen.width/2 - 50, Screen.height/2 + 200, 1 * RoundLoading , 20), " ", GUI.skin.GetStyle ("xpEnemy"));
		GUI.Box (barShadRect, " ", GUI.skin.GetStyle ("bar"));
		}
	}
}
