/*
 * Loading screen for several scenes: Start reads the saved "Lavel" key and, for values 3 to 11,
 * begins loading the scene with that same index in the background with activation held back. OnGUI
 * runs a timed progress bar and reveals the button texture once both the bar and the real load are
 * nearly done. For any other value nothing is loaded, so no bar or button appears.
 */
using UnityEngine;

public class LoadLavels : MonoBehaviour {

	public GUISkin load;
	private AsyncOperation AsOP;
	private float progresLoading = 0;
	private int RoundLoading = 0;
	public bool buttonLoad = false;
	public Transform buttonTexture;

	// Use this for initialization
	void Start () {
		buttonTexture.guiTexture.enabled = false;
		if(PlayerPrefs.GetInt("Lavel") == 3){
			AsOP = Application.LoadLevelAsync(3);
			AsOP.allowSceneActivation = false;
		}
		if(PlayerPrefs.GetInt("Lavel") == 4){
			AsOP = Application.LoadLevelAsync(4);
			AsOP.allowSceneActivation = false;
		}
		if(PlayerPrefs.GetInt("Lavel") == 5){
			AsOP = Application.LoadLevelAsync(5);
			AsOP.allowSceneActivation = false;
		}
		if(PlayerPrefs.GetInt("Lavel") == 6){
			AsOP = Application.LoadLevelAsync(6);
			AsOP.allowSceneActivation = false;
		}
		if(PlayerPrefs.GetInt("Lavel") == 7){
			AsOP = Application.LoadLevelAsync(7);
			AsOP.allowSceneActivation = false;
		}
		if(PlayerPrefs.GetInt("Lavel") == 8){
			AsOP = Application.LoadLevelAsync(8);
			AsOP.allowSceneActivation = false;
		}
		if(PlayerPrefs.GetInt("Lavel") == 9){
			AsOP = Application.LoadLevelAsync(9);
			AsOP.allowSceneActivation = false;
		}
		if(PlayerPrefs.GetInt("Lavel") == 10){
			AsOP = Application.LoadLevelAsync(10);
			AsOP.allowSceneActivation = false;
		}
		if(PlayerPrefs.GetInt("Lavel") == 11){
			AsOP = Application.LoadLevelAsync(11);
			AsOP.allowSceneActivation = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnGUI(){
		GUI.skin = load;
		
		// OnGUI is called for several events per frame; counting only Repaint adds 25 per second,
		// so RoundLoading passes 98 after about 3.9 seconds and stops at about 100.
		if(progresLoading <= 100f && Event.current.type == EventType.Repaint){
			progresLoading += Time.deltaTime * 25;
			RoundLoading = Mathf.RoundToInt(progresLoading);
		}
		// Unity holds a load with activation disallowed at 0.9 progress, so above 0.8 means it is
		// ready.
		if(AsOP != null && AsOP.progress > 0.8f && RoundLoading > 98) {
			buttonTexture.guiTexture.enabled = true;
			}
		if(AsOP != null){
			Rect rectMix = new Rect(Screen.width / 2 - 50, Screen.height / 2 + 200, 100, 20);
			// The fill is RoundLoading pixels wide inside a 100 px frame, one pixel per percent.
			GUI.Box(new Rect(Screen.width / 2 - 50, Screen.height / 2 + 200 , 1 * RoundLoading, 20), " ", GUI.skin.GetStyle("xpEnemy"));
			GUI.Box(rectMix, " ", GUI.skin.GetStyle("bar"));
		}
	}
}
