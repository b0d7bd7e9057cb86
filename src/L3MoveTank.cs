/*
 * Drives the player's tank from notifications: Start subscribes to five messages, moveForward and
 * moveBack change the speed moveF, and the turn handlers rotate about the world vertical axis.
 * Each Update refreshes the health and fuel bar fractions, rebuilds the move vector, raycasts from
 * the gun, then applies gravity and moves the CharacterController. Triggers tagged "Amm" cost
 * health and load scene 4 at zero. OnGUI draws the bars, range and counters in the chosen
 * language.
 */
using UnityEngine;

public class L3MoveTank : MonoBehaviour {
	public GameObject tankPricel;
	public GameObject tankPricelT;
	public Transform gunObj;
	public Camera CamKarta;
	public Camera CamPricel;
	public float distMishen = 0;
	public float speedStepPr = 12f;
	public float speedStepObr = 5f;
	private float moveF;
	public float gravity = 20.0f;
	public int speedRotate = 2;
	public float myMaxHealth = 80.0f;
	public float myCurHealth = 80.0f;
	public float myMaxOil = 200f;
	public float myCurOil = 200f;
	private float myHealthBarLen;
	private float myOilBarLen;
	public float myAmmDamag = 25f;
	public GUISkin mySkin;
	private Vector3 moveDirection = Vector3.zero;
	private CharacterController controller;
	public int Scoring = 0;
	public GameObject LineFire;
	public AudioClip soundCritical;
	// Use this for initialization
	void Start () {
		controller = GetComponent<CharacterController>();
		CamKarta.enabled = true;
		CamPricel.enabled = false;
		tankPricel.SetActive(false);
		tankPricelT.SetActive(true);
		LineFire.SetActive(false);
		
		NotificationCenter.DefaultCenter.AddObserver(this, "turnRight");
		NotificationCenter.DefaultCenter.AddObserver(this, "turnLeft");
		NotificationCenter.DefaultCenter.AddObserver(this, "moveForward");
		NotificationCenter.DefaultCenter.AddObserver(this, "moveBack");
		NotificationCenter.DefaultCenter.AddObserver(this, "ChangeCamera");
	}
	

	void Update () {
		myHealthBarLen = myCurHealth / myMaxHealth;
		myOilBarLen = myCurOil / myMaxOil;


		MoveOnGround();
		
		DistanceToMishen();
		
		// Gravity builds up in moveDirection.y frame by frame and is wiped only when MoveOnGround
		// rebuilds the vector, which needs grounding, health and fuel.
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);
	}
	void MoveOnGround(){
		if(controller.isGrounded && (myCurHealth > 0) && (myCurOil > 0)){
			moveDirection = new Vector3(0, 0, moveF);
			moveDirection = transform.TransformDirection(moveDirection);
			// Fuel burns at one unit per second while grounded, moving or not, so the default 200
			// lasts 200 seconds.
			myCurOil -= Time.deltaTime;
			if(myCurOil <=0){
				myCurOil = 0;
				moveDirection = Vector3.zero;
			}
			}
		}
	void moveForward(){
		// The limit is checked before adding, so moveF can pass speedStepPr by one step; at 60 fps
		// and 12 that is 0.2.
		if(moveF <= speedStepPr){
			moveF += speedStepPr * Time.deltaTime;
		}
	}
	void moveBack(){
		if(moveF >= -speedStepObr){
			moveF -= speedStepPr * Time.deltaTime;
		}
	}
	void turnRight(){
		if(moveF >= 0){
			// Vector3.down times -1 is up, so this turns right; the direction flips while
			// reversing, like steering a car backwards.
			transform.Rotate(Vector3.down * speedRotate * -1, Space.World);
		}
		if(moveF < 0){
			transform.Rotate(Vector3.down * speedRotate, Space.World);
		}
	}
	void turnLeft(){
		if(moveF >= 0){
			transform.Rotate(Vector3.down * speedRotate, Space.World);
		}
		if(moveF < 0){
			transform.Rotate(Vector3.down * speedRotate * -1, Space.World);
		}
	}
	void OnTriggerEnter (Collider other) {
		if(other.collider.tag == "Amm"){
			if(myCurHealth > 0){
				// With the defaults four hits are needed: 80, 55, 30, 5, then -20, which is
				// clamped to 0.
				myCurHealth = myCurHealth - myAmmDamag;
				SoundCriticalBabah();
			}
			if(myCurHealth <= 0){
				myCurHealth = 0;
				Application.LoadLevel(4);
			}
		}
    }
	void ChangeCamera(){
		CamKarta.enabled = !CamKarta.enabled;
		CamPricel.enabled = !CamPricel.enabled;
		tankPricel.active = !tankPricel.active;
		tankPricelT.active = !tankPricelT.active;
	}
	void DistanceToMishen(){
		// Расчет расстояния, дальности до объекта,преграды выстрела
		RaycastHit hit;
		Physics.Raycast(gunObj.position, gunObj.forward, out hit, 500f);
		// A miss leaves hit.distance at 0, so distMishen and LineFire keep their last state.
		if (hit.distance > 0)
		{
			distMishen = hit.distance;
			if(hit.collider.tag == "Unit"){
				LineFire.SetActive(true);
			} else {
				LineFire.SetActive(false);
			}
		}
	}
	void SoundCriticalBabah(){
		AudioSource.PlayClipAtPoint(soundCritical, transform.position);
	}
	void OnGUI(){
		if(tankPricel.activeSelf){
			GUI.Label(new Rect(Screen.width / 2 + 80, Screen.height / 2, 100, 100), "Dist:" + distMishen);
		}
		GUI.skin = mySkin;

			Rect rectH = new Rect(Screen.width / 2 -5 , 60 , 70 , 15);
			Rect rectO = new Rect(Screen.width / 2 -135 , 60 , 70 , 15);
			// Fill width is 70 px times the fraction from Update; 55 of 80 health gives about 48
			// px.
			GUI.Box(new Rect(Screen.width / 2 -5 , 60 , 70 * myHealthBarLen, 15), " ", GUI.skin.GetStyle("fon"));
			GUI.Box(rectH, " ", GUI.skin.GetStyle("bar"));
			GUI.Box(new Rect(Screen.width / 2 - 135, 60 , 70 * myOilBarLen, 15), " ", GUI.skin.GetStyle("oil"));
			GUI.Box(rectO, " ", GUI.skin.GetStyle("bar"));
			// 0 shows English labels and 1 Russian; any other value shows neither.
			if(PlayerPrefs.GetInt("LavelLang") == 0){
				GUI.Label(new Rect(Screen.width / 2 - 20, 10, 120, 20 ), "Enemy : " + Scoring + " / 5");
				GUI.Label(new Rect(Screen.width / 2 - 20, 30, 120, 20 ), "Speed : " + Mathf.Round(moveF));
			}
			if(PlayerPrefs.GetInt("LavelLang") == 1){
				GUI.Label(new Rect(Screen.width / 2 - 20, 10, 120, 20 ), "Враги : " + Scoring + " / 5");
				GUI.Label(new Rect(Screen.width / 2 - 20, 30, 120, 20 ), "Скорость : " + Mathf.Round(moveF));
			}

		
	}
}
