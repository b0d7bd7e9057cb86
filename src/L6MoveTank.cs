/*
 * Drives the player tank through a CharacterController. Notification handlers set the speed and
 * turn the tank, and each frame Update turns that speed into motion, burns oil, applies gravity
 * and casts a ray from the gun. Ammo hits lower health and load scene 4 at zero, and ChangeCamera
 * swaps between the map view and the sight view. OnGUI draws health and oil bars from fractions
 * computed in Update, plus score and speed text in the saved language.
 */
using UnityEngine;
 
public class L6MoveTank : MonoBehaviour {
    
    private CharacterController controller;
    private Vector3 moveDirection = Vector3.zero;
    public float speedStepPr = 12.0f;   
    public float speedStepObr = 5.0f;   
    public float gravity = 20.0f;
    
    private float moveF;  // Вычисляемое направление вперёд-назад
    public int speedRotate = 2;
    
    public GameObject tankPricel;
    public GameObject tankPricelT;    
    public Transform gunObj;
    
    
    public Camera CamKarta;
    public Camera CamPricel;
    
    public float distMishen;
    
    private float myHealthBarLen;
    public float myMaxHealth = 80f;
    public float myCurHealth = 80f;
    
    private float myOilBarLen;
    public float myMaxOil = 200f;
    public float myCurOil = 200f;
    
    public float myAmmDamag = 25f;	
    
    public GUISkin mySkin;
    
    public int Scoring = 0;
    public int CoreTransp = 0;
    
    public GameObject LineFire;
	
    public AudioClip soundCritical;
    
    void Start () {
        controller = GetComponent<CharacterController>();
        CamKarta.enabled = true; 
	CamPricel.enabled = false;
	tankPricel.SetActive(false);
	tankPricelT.SetActive(true);
	    LineFire.SetActive(false);
	    // The registered names match handler methods below, which nothing in this class calls
	    // itself.
	    NotificationCenter.DefaultCenter.AddObserver(this, "turnRight");
        NotificationCenter.DefaultCenter.AddObserver(this, "turnLeft");
        NotificationCenter.DefaultCenter.AddObserver(this, "moveForward");
        NotificationCenter.DefaultCenter.AddObserver(this, "moveBack");
		NotificationCenter.DefaultCenter.AddObserver(this, "ChangeCamera");
	} 	
	 
	void Update () {
		myHealthBarLen = (myCurHealth / myMaxHealth);
		myOilBarLen = (myCurOil / myMaxOil);
		MoveOnGround ();
		DistanceToMishen ();
		moveDirection.y -= gravity * Time.deltaTime;             //Постоянная сила гравитации.
	    controller.Move(moveDirection * Time.deltaTime);         //Движение по вычисляемому вектору.
	}
	
	void MoveOnGround () {
		// When the tank is grounded with health and oil left, the vector is rebuilt from moveF
		// along its facing, which also clears the y speed gravity built up. Oil drains one unit
		// per grounded second even at zero speed, so 200 oil lasts 200 seconds.
		if (controller.isGrounded && myCurHealth > 0 && myCurOil > 0){
            moveDirection = new Vector3(0, 0, moveF);            //Движение только по одной оси.
            moveDirection = transform.TransformDirection(moveDirection);
            myCurOil -= Time.deltaTime;
            if (myCurOil <= 0)
                {myCurOil = 0; 
                moveDirection = Vector3.zero;   
                  }
            }
	}
	
	/// <summary>
	/// The check comes before the add, so speed can end slightly above the limit: 11.9 plus 12 ×
	/// 0.02 gives 12.14.
	/// </summary>
	void moveForward ()
		{if (moveF <= speedStepPr)
			{ moveF += speedStepPr * Time.deltaTime;}
		}
		
	void moveBack ()
		{if (moveF >= -speedStepObr)
			{ moveF -= speedStepPr * Time.deltaTime;}
 		}
	
	/// <summary>
	/// Turns speedRotate degrees per call, not scaled by frame time. When moveF is negative the
	/// direction flips, as when steering a reversing vehicle.
	/// </summary>
	void turnRight ()  
		{ 	if (moveF >= 0)
		  transform.Rotate(Vector3.down * speedRotate * -1, Space.Self); // Вращение по часовой стрелке на speedRotate
		    if (moveF < 0)
		  transform.Rotate(Vector3.down * speedRotate, Space.Self);
		}
	
	void turnLeft () 
		{	if (moveF >= 0)
		  transform.Rotate(Vector3.down * speedRotate, Space.Self);      // Вращение против часовой стрелка на speedRotate
		    if (moveF < 0)
		  transform.Rotate(Vector3.down * speedRotate * -1, Space.Self);
		}
		
		void OnTriggerEnter(Collider other) {
        if(other.collider.tag == "Amm"){
             // A sound plays on each hit while health is above zero. With 80 health and 25 damage,
             // hits leave 55, 30, 5, then -20, which is clamped to 0 and loads scene 4.
             if(myCurHealth >0){ 
               myCurHealth = myCurHealth - myAmmDamag;
                SoundCriticalBabah();}
             if(myCurHealth <=0) { 
                myCurHealth = 0;
                Application.LoadLevel(4);}         
        }
		}	

    /// <summary>
    /// Start sets the two cameras and the two sights to opposite states, so toggling all four keeps
    /// exactly one of each pair on.
    /// </summary>
    void ChangeCamera(){
        CamKarta.enabled = !CamKarta.enabled; 
		CamPricel.enabled = !CamPricel.enabled;
	tankPricel.active = !tankPricel.active;
	tankPricelT.active = !tankPricelT.active;
    }
    
    void DistanceToMishen() {
        RaycastHit hit;
        Physics.Raycast(gunObj.position, gunObj.forward, out hit, 500);
	        
	        // A missed ray leaves hit at its default distance of 0, so distMishen and LineFire
	        // keep their last values.
	        if (hit.distance > 0){
            distMishen = hit.distance;
            
            if(hit.collider.tag == "Unit")
            {LineFire.SetActive(true);}
            else {LineFire.SetActive(false);}
			}
    }
	
    void SoundCriticalBabah() {
		AudioSource.PlayClipAtPoint(soundCritical, transform.position);
	}
    
    void OnGUI () {
        
        
        if(tankPricel.activeSelf)
        {GUI.Label(new Rect(Screen.width/2+80, Screen.height/2, 100, 100), "Dist:" + distMishen);}
        
       	GUI.skin = mySkin;
	
	Rect GuiHealth = new Rect(Screen.width/2-5 , 60, 70, 15);
	Rect GuiOil = new Rect(Screen.width/2-135, 60, 70, 15);
	
	// Each fill is 70 pixels times the fraction computed in Update, drawn under a 70-pixel frame:
	// 40 of 80 health gives 35 pixels.
	GUI.Box(new Rect(Screen.width/2-5, 60, 70*myHealthBarLen, 15), " ", GUI.skin.GetStyle("fon"));
	GUI.Box(GuiHealth, " ", GUI.skin.GetStyle("bar"));
	
	GUI.Box(new Rect(Screen.width/2-135, 60, 70*myOilBarLen, 15), " ", GUI.skin.GetStyle("oil"));
	GUI.Box(GuiOil, " ", GUI.skin.GetStyle("bar"));
	
	        if(PlayerPrefs.GetInt("LavelLang") == 0){
	                GUI.Label(new Rect(Screen.width/2-20,  10, 120, 20), "Enemy : " + Scoring + " / 8");
	                GUI.Label(new Rect(Screen.width/2-20,  30, 120, 20), "Speed : " + Mathf.Round(moveF));
                    }
            if(PlayerPrefs.GetInt("LavelLang") == 1){
                    GUI.Label(new Rect(Screen.width/2-20,  10, 120, 20), "Враги : " + Scoring + " / 8");
                    GUI.Label(new Rect(Screen.width/2-20,  30, 120, 20), "Скорость : " + Mathf.Round(moveF));
                    }
}

}
