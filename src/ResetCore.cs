/*
 * Keeps a choice stored under the key LavelLang and shows the matching one of two renderers: 0
 * shows LavelE, and 1 shows LavelR.
 */
using UnityEngine;

public class ResetCore : MonoBehaviour {
	public bool ResetLavelE;
	public Transform LavelE;
	public bool ResetLavelR;
	public Transform LavelR;
	
	void Start () {
		// An unset key reads as 0, so LavelE shows by default.
		if(PlayerPrefs.GetInt("LavelLang")==0) {LavelE.renderer.enabled = true; LavelR.renderer.enabled = false;}
		if(PlayerPrefs.GetInt("LavelLang")==1) {LavelE.renderer.enabled = false; LavelR.renderer.enabled = true;}
	}
	
	
	/// <summary>
	/// A click writes this button's value and switches the renderers at once.
	/// </summary>
	void OnMouseUp () {
		if(ResetLavelE) {PlayerPrefs.SetInt("LavelLang",0); LavelE.renderer.enabled = true; LavelR.renderer.enabled = false;}
		if(ResetLavelR) {PlayerPrefs.SetInt("LavelLang",1); LavelE.renderer.enabled = false; LavelR.renderer.enabled = true;}
	}
}
