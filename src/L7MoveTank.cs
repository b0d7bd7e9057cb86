/*
 * Drives a tank from five notifications: forward, back, left, right and camera swap. The forward
 * and back notifications change the speed value moveF. Update turns moveF into ground motion,
 * burns fuel and applies gravity. A ray from the gun measures distance to whatever is ahead. OnGUI
 * draws the fuel and health bars, enemy count and speed in the saved language.
 */
using UnityEngine;

public class L7MoveTank : MonoBehaviour {
	
float moveF;
float myHealthBarLen;
float myOilBarLen;
public float speedStepPr = 12.0f;
public float speedStepObr = 5.0f;
public float gravity = 20.0f;
public int speedRotate=2;
public float myMaxHealth=80;
public float myCurHealth=80;
public float myMaxOil=200;
public float myCurOil=200;
public float myAmmDamag = 25;
public GameObject tankPricel;
public GameObject tankPricelT;
public Transform gunObj;
public Camera CamKarta;
public Camera CamPricel;
public float distMishen;
public GUISkin mySkin;
public int Scoring;
public int CoreTransp;
public GameObject LineFire;
public AudioClip soundCritical;

private CharacterController controller;
private Vector3 moveDirection = Vector3.zero;

// Use this for initialization
void Start () {
		controller = GetComponent<CharacterController>();
	    CamKarta.enabled=true;
		CamPricel.enabled=false;
		tankPricel.SetActive(false);
		tankPricelT.SetActive(true);
		LineFire.SetActive(false);
		// The notification names match the method names below.
		NotificationCenter.DefaultCenter.AddObserver(this, "turnRight");
		NotificationCenter.DefaultCenter.AddObserver(this, "turnLeft");
		NotificationCenter.DefaultCenter.AddObserver(this, "moveForward");
		NotificationCenter.DefaultCenter.AddObserver(this, "moveBack");
		NotificationCenter.DefaultCenter.AddObserver(this, "ChangeCamera");
}

// Update is called once per frame
void Update () {

// Fractions from 0 to 1 that scale the 70-pixel bars in OnGUI.
myHealthBarLen=myCurHealth / myMaxHealth;
myOilBarLen=myCurOil / myMaxOil;
MoveOnGround();
DistanceToMishen();
// Gravity is added after MoveOnGround, so it builds up only while that method skips its reset.
moveDirection.y -= gravity * Time.deltaTime;
controller.Move(moveDirection * Time.deltaTime);
}

void MoveOnGround(){
	if(controller.isGrounded && myCurHealth>0 && myCurOil>0)
	{
			// Rebuilding the vector drops the built-up fall speed on each grounded frame.
			moveDirection = new Vector3(0,0,moveF);
			moveDirection = transform.TransformDirection(moveDirection);
			// Fuel burns at one unit per second whenever the tank is grounded, whatever its speed.
			myCurOil=myCurOil-Time.deltaTime;
			if(myCurOil<=0)
			{
			myCurOil=0;
			moveDirection = Vector3.zero;
			}
	}
}

void moveForward()
{
// The check comes before the step, so moveF can end slightly above speedStepPr.
if (moveF<=speedStepPr)
	{
	moveF+=speedStepPr*Time.deltaTime;
	}
}

void moveBack()
{
// Each call lowers moveF by speedStepPr per second until it passes -speedStepObr, near -5.
if (moveF>=-(speedStepObr))
	{
	moveF-=speedStepPr*Time.deltaTime;
	}
}

void turnRight()
{
  // Down times -1 is up, so this turns 2 degrees per call about world Y. The sign flips in
  // reverse, so steering mirrors.
  if(moveF>=0)
	{
     transform.Rotate(Vector3.down*speedRotate*(-1), Space.World);
	}
  if(moveF<0)
	{
     transform.Rotate(Vector3.down*speedRotate, Space.World);
	}
}

void turnLeft()
{
 if(moveF>=0)
	{
     transform.Rotate(Vector3.down*speedRotate, Space.World);
	}
 if(moveF<0)
	{
     transform.Rotate(Vector3.down*speedRotate*(-1), Space.World);
	}
}

void OnTriggerEnter(Collider other)
{
	if (other.collider.tag=="Amm")
	{
		// With 80 health and 25 damage, hits leave 55, 30, 5, then -20. That last value is clamped
		// to 0 and loads scene 4.
		if(myCurHealth>0)
		{
		myCurHealth=myCurHealth-myAmmDamag;
		SoundCriticalBabah();
		}
		if(myCurHealth<=0)
		{
		myCurHealth=0;
		Application.LoadLevel(4);
		}
	}
}

void ChangeCamera()
{
// The two cameras and both sights start opposite, so each toggle keeps exactly one of each pair
// active.
CamKarta.enabled=!CamKarta.enabled;
CamPricel.enabled=!CamPricel.enabled;
tankPricel.active=!tankPricel.active;
tankPricelT.active=!tankPricelT.active;
}

void DistanceToMishen()
{
RaycastHit hit;
Physics.Raycast (gunObj.position, gunObj.forward, out hit, 500);
	// A missed ray leaves distance at 0, so distMishen and LineFire keep their last values.
	if (hit.distance>0)
	{
	distMishen=hit.distance;
		if (hit.collider.tag=="Unit")
		{
		LineFire.SetActive(true);
		}
		else
		{
		LineFire.SetActive(false);
		}
	}
	
}

void SoundCriticalBabah()
{
AudioSource.PlayClipAtPoint(soundCritical,transform.position);
}

void OnGUI(){

if (tankPricel.activeSelf){
GUI.Label(new Rect(Screen.width/2+80,Screen.height/2,100,100),"Dist:"+distMishen);
}
GUI.skin = mySkin;
Rect GuiHealth = new Rect(Screen.width/2-5,60,70,15);
Rect GuiOil = new Rect(Screen.width/2-135,60,70,15);
 GUI.Box(new Rect(Screen.width/2-5,60,70*myHealthBarLen,15)," ",GUI.skin.GetStyle("fon"));
 GUI.Box(GuiHealth," ",GUI.skin.GetStyle("bar"));
 GUI.Box(new Rect(Screen.width/2-135,60,70*myOilBarLen,15)," ",GUI.skin.GetStyle("oil"));
 GUI.Box(GuiOil," ",GUI.skin.GetStyle("bar"));
 
 if (PlayerPrefs.GetInt("LavelLang") == 0)
{
 GUI.Label(new Rect(Screen.width/2-20,10,120,20),"Enemy : "+Scoring+" / 9");
 GUI.Label(new Rect(Screen.width/2-20,30,120,20),"Speed : "+Mathf.Round(moveF));
}
if (PlayerPrefs.GetInt("LavelLang") == 1)
{
 GUI.Label(new Rect(Screen.width/2-20,10,120,20),"Враги : "+Scoring+" / 9");
 GUI.Label(new Rect(Screen.width/2-20,30,120,20),"Скорость : "+Mathf.Round(moveF));
}
}

}
