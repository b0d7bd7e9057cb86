/*
 * Plays the game-over sound here, enables r1 or e1 by the saved "LavelLang", and loads scene 1 on
 * mouse-up when set as exit.
 */
using UnityEngine;

public class MgameOver : MonoBehaviour {
	public bool butIsExit = false;
	public GUITexture r1;
	public GUITexture e1;
	public AudioClip soundGO;
	
	void Start () {
		AudioSource.PlayClipAtPoint(soundGO, transform.position);
		if(PlayerPrefs.GetInt("LavelLang") == 0){
			r1.enabled = false;
			e1.enabled = true;
		}
		if(PlayerPrefs.GetInt("LavelLang") == 1){
			r1.enabled = true;
			e1.enabled = false;
		}
	}
	void OnMouseUp () {
		if(butIsExit){
			Application.LoadLevel(1);
		}
	}
}
