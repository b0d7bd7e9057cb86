/*
 * Drives a tank on a CharacterController, burns fuel, takes hits and draws health, fuel and status
 * bars. Start registers for five notification names matching its methods. moveForward and moveBack
 * only change moveF, which MoveOnGround turns into a world direction each Update before gravity
 * and Move apply it.
 */
using UnityEngine;

public class L8MoveTank : MonoBehaviour {

	//speed lavel:
	public float speedStepPr = 12f;
	/// <summary>
	/// Caps reverse speed; both directions change speed at speedStepPr's rate.
	/// </summary>
	public float speedStepObr = 5f;
	public float gravity = 20f;
	public int speedRotate = 2;
	public float myMaxHealth = 80;
	public float myCurHealth = 80;
	public float myMaxOil = 200;
	public float myCurOil = 200;
	public float myAmmDamag = 25;

	private Vector3 moveDirection = Vector3.zero;
	private float moveF=0;
	private CharacterController controller;

	//UI and Camera
	public GameObject tankPricel;
	public GameObject tankPricelT;
	public Transform gunObj;
	public Camera CamKarta;
	public Camera CamPricel;
	public float distMishen;
	private float myHealthBarLen;     
	private float myOilBarLen;  
	public GUISkin mySkin;

	//Scoring
	public int Scoring = 0;
	public int CoreTransp = 0;
	public GameObject LineFire;

	public AudioClip soundCritical;

	void Start(){
		controller = GetComponent<CharacterController>();
		CamKarta.enabled = true;  
		CamPricel.enabled = false; 
		tankPricel.SetActive(false);
		// Starts in map view; ChangeCamera flips both cameras and both sights together.
		tankPricelT.SetActive(true);
		LineFire.SetActive (false);

		NotificationCenter.DefaultCenter.AddObserver(this,   "turnRight");
		NotificationCenter.DefaultCenter.AddObserver(this,   "turnLeft");
		NotificationCenter.DefaultCenter.AddObserver(this,   "moveForward");
		NotificationCenter.DefaultCenter.AddObserver(this,   "moveBack");
		NotificationCenter.DefaultCenter.AddObserver(this,   "ChangeCamera");
	}
	
	void Update(){
		// Fractions for the bars; 40 of 80 health gives 0.5, a 35-pixel fill.
		myHealthBarLen = (myCurHealth)/(myMaxHealth);
		myOilBarLen = (myCurOil)/(myMaxOil);
		MoveOnGround();
		DistanceToMishen();
		// Gravity builds in moveDirection.y only until MoveOnGround rebuilds the vector on the
		// ground.
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);
	}
	
	void MoveOnGround(){
		// With no health or fuel, the last direction keeps applying.
		if (controller.isGrounded && myCurHealth>0 && myCurOil>0) {
			moveDirection = new Vector3 (0, 0, moveF);
			moveDirection = transform.TransformDirection (moveDirection);
			// Fuel drops one unit per second on the ground, even at zero speed.
			myCurOil=myCurOil-(Time.deltaTime);
			if(myCurOil<=0){
				myCurOil=0;
				moveDirection=Vector3.zero;
			}
		}
	}

	void moveForward(){
		// The check precedes the add, so moveF can overshoot by one frame's step.
		if(moveF<=speedStepPr){
			moveF += speedStepPr * Time.deltaTime;
		}
	}
	
	void moveBack(){
		if(moveF>=-speedStepObr){
			moveF -= speedStepPr * Time.deltaTime;
		}
	}
	
	void turnRight(){
		// Turning flips when reversing; speedRotate is degrees per call, not scaled by time.
		if(moveF>=0){transform.Rotate (Vector3.down * speedRotate*(-1));}
		if(moveF<0) {transform.Rotate (Vector3.down * speedRotate);}
	}
	
	void turnLeft(){
		if(moveF>=0){transform.Rotate (Vector3.down * speedRotate);}
		if(moveF<0) {transform.Rotate (Vector3.down * speedRotate*(-1));}
	}

	void OnTriggerEnter(Collider other){
		if (other.collider.tag=="Amm"){
			if(myCurHealth>0){
			// At 25 per hit, 80 health survives three hits; the fourth gives -20, clamped to 0,
			// and loads scene 4.
			myCurHealth=myCurHealth-(myAmmDamag); 
				SoundCriticalBabah();
			}
			if(myCurHealth<=0){
				myCurHealth=0;
				Application.LoadLevel(4);
			}
		}}

	//Camera
	void ChangeCamera(){
		CamKarta.enabled = !CamKarta.enabled;          
		CamPricel.enabled = !CamPricel.enabled;    		
		tankPricel.active = !tankPricel.active;                                       
		tankPricelT.active = !tankPricelT.active;
	}

	//UI
	void DistanceToMishen(){ 
		RaycastHit hit;
		// When nothing is hit within 500 units, hit.distance is 0 and the previous distance and
		// line remain.
		Physics.Raycast(gunObj.position,gunObj.forward,out hit,500);
		if(hit.distance>0){   
			distMishen=hit.distance;
			if(hit.collider.tag=="Unit"){
				LineFire.SetActive (true);
			}else{
				LineFire.SetActive (false);
			}
		}
	}

	void SoundCriticalBabah(){
		AudioSource.PlayClipAtPoint(soundCritical,transform.position);
	}

	void OnGUI()  
	{  
		if (tankPricel.activeSelf) {
			GUI.Label(new Rect(Screen.width/2+80,Screen.height/2,100,100),"Dist:"+distMishen);
		}
		GUI.skin = mySkin;   
		Rect BoxA = new Rect (Screen.width/2-5f, 60f, 70f, 15f);          
		Rect BoxB = new Rect (Screen.width/2-135f, 60f, 70, 15);         
		// Each bar is a scaled fill under a fixed 70-pixel frame.
		GUI.Box(new Rect(Screen.width/2-5, 60f, 70f*myHealthBarLen, 15)," ",GUI.skin.GetStyle("fon"));         
		GUI.Box (BoxA, " ", GUI.skin.GetStyle ("bar"));         
		GUI.Box(new Rect(Screen.width/2-135f, 60f, 70*myOilBarLen, 15)," ",GUI.skin.GetStyle("oil"));         
		GUI.Box (BoxB, " ", GUI.skin.GetStyle ("bar"));
		// Other language values draw no labels.
		if(PlayerPrefs.GetInt("LavelLang")==0){
			GUI.Label(new Rect(Screen.width/2-20,10,120,20),"Enemy : "+Scoring+" / 10");
			GUI.Label(new Rect(Screen.width/2-20,30,120,20),"Speed : "+Mathf.Round(moveF));
		}
		if(PlayerPrefs.GetInt("LavelLang")==1){
			GUI.Label(new Rect(Screen.width/2-20,10,120,20),"Враги : "+Scoring+" / 10");
			GUI.Label(new Rect(Screen.width/2-20,30,120,20),"Скорость : "+Mathf.Round(moveF));
		}



	} 
	//end UI
}
