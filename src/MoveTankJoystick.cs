/*
 * Turns on-screen buttons into notifications. While a button is dragged, its movement, turning or
 * firing message is posted every frame the drag lasts, so holding it repeats the action. The aim
 * and exit buttons act once on release.
 */
using UnityEngine;

public class MoveTankJoystick : MonoBehaviour {
	public bool butIsUp = false;
	public bool butIsDown = false;
	public bool butIsRight = false;
	public bool butIsLeft = false;
	public bool butIsFire = false;
	public bool butIsPricel = false;
	public bool butIsExit = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDrag () {
		if(butIsUp){
			// These message names match the handlers that L3MoveTank registers with
			// NotificationCenter in Start.
			NotificationCenter.DefaultCenter.PostNotification(this, "moveForward");
		}
		if(butIsDown){
			NotificationCenter.DefaultCenter.PostNotification(this, "moveBack");

		}
		if(butIsRight){
			NotificationCenter.DefaultCenter.PostNotification(this, "turnRight");

		}
		if(butIsLeft){
			NotificationCenter.DefaultCenter.PostNotification(this, "turnLeft");

		}
		if(butIsFire){
			NotificationCenter.DefaultCenter.PostNotification(this, "OnMyFire");

		}
	}
	void OnMouseUp () {
		if(butIsPricel){
			 NotificationCenter.DefaultCenter.PostNotification(this, "ChangeCamera");
		}
		if(butIsExit){
			Application.LoadLevel(1);
		}
	}
}
