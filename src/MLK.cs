/*
 * A mouse-up on this object, when flagged as exit, loads scene 1.
 */
using UnityEngine;

public class MLK : MonoBehaviour {
	
	public bool butIsExit = false;
	
	void OnMouseUp () {
		if(butIsExit){
			Application.LoadLevel(1);
		}
	}
}
