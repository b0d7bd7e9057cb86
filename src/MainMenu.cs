/*
 * Handles the main menu's clickable objects. Start enables the first camera and either e1–e3
 * (LavelLang 0) or r1–r3 (LavelLang 1). Each object's flags decide what its mouse-up does: load
 * scene 1, switch to the options camera, quit, or reload scene 0.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public bool isNewGameButton = false;
	public bool isOptionsButton = false;
	public bool isExitButton = false;
	public bool isOptionsOkButton = false;
		
	public GUITexture e1;
	public GUITexture e2;
	public GUITexture e3;
	
	public GUITexture r1;
	public GUITexture r2;
	public GUITexture r3;
	
	public Camera camera01;
	public Camera camera02;
			
	void Start () {
		camera01.enabled = true;
		camera02.enabled = false;
		
		if(PlayerPrefs.GetInt("LavelLang") == 0){
				r1.enabled = false;
				r2.enabled = false;
				r3.enabled = false;
				e1.enabled = true;
				e2.enabled = true;
				e3.enabled = true;
		}
		if(PlayerPrefs.GetInt("LavelLang") == 1){
				r1.enabled = true;
				r2.enabled = true;
				r3.enabled = true;
				e1.enabled = false;
				e2.enabled = false;
				e3.enabled = false;
		}
	}
	
	/// <summary>
	/// Flags are checked independently, so an object with several set performs each action in turn.
	/// </summary>
	void OnMouseUp () {
		if(isNewGameButton){
			Application.LoadLevel(1);
		}
		if(isOptionsButton){
			// Options swaps to the second camera and hides all six textures.
			camera01.enabled = false;
			camera02.enabled = true;
			r1.enabled = false;
			r2.enabled = false;
			r3.enabled = false;
			e1.enabled = false;
			e2.enabled = false;
			e3.enabled = false;
		}
		if(isExitButton){
			Application.Quit();
		}
		if(isOptionsOkButton){
			Application.LoadLevel(0);
		}
	}
}
