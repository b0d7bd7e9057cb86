/*
 * Drives the player tank. Start registers five handlers with NotificationCenter, and those
 * handlers change moveF or rotate the tank. Each Update turns moveF into a world-space velocity,
 * burns oil, raycasts from the gun, adds gravity and moves the CharacterController. "Amm" triggers
 * cut health, and OnGUI draws the health and oil bars from the ratios that Update computes.
 */
using UnityEngine;

public class L4MoveTank : MonoBehaviour {
  public  float speedStepPr = 12;  
  public float speedStepObr = 5;
  public float gravity = 20.0f;
  public int speedRotate=2;
  public GameObject tankPricel;
  public GameObject tankPricelT;
  public Transform gunObj;
  public Camera CamKarta;
  public Camera CamPricel;
  public float distMishen;
  public float myMaxHealth = 80.0f;
  public  float myCurHealth = 80.0f;
  public float myMaxOil = 200.0f;
  public float myCurOil = 200.0f;
  private float myHealthBarLen;
  private float myOilBarLen;
  public GUISkin mySkin;
  public float myAmmDamag = 25;
  public  int Scoring=0;
  public GameObject LineFire;
  public AudioClip soundCritical;
  
  /// <summary>
  /// Speed along the tank's facing. Its sign also decides which way the turn handlers rotate.
  /// </summary>
  private float moveF;
  private Vector3 moveDirection = Vector3.zero;
  private CharacterController controller;
  
  void Start () {
    controller = GetComponent<CharacterController>();
    CamKarta.enabled = true;
    CamPricel.enabled = false;
    tankPricel.SetActive(false);
    tankPricelT.SetActive(true);
    LineFire.SetActive(false);
    NotificationCenter.DefaultCenter.AddObserver(this,"turnRight");
    NotificationCenter.DefaultCenter.AddObserver(this,"turnLeft");
    NotificationCenter.DefaultCenter.AddObserver(this,"moveForward");
    NotificationCenter.DefaultCenter.AddObserver(this,"moveBack");
    NotificationCenter.DefaultCenter.AddObserver(this,"ChangeCamera");
  }


  void Update () {
    myHealthBarLen = (myCurHealth/myMaxHealth);
    myOilBarLen = (myCurOil/myMaxOil);
    MoveOnGround();
    DistanceToMishen();
    // Gravity piles onto y every frame. MoveOnGround replaces the whole vector only while the tank
    // is grounded with health and oil left, so downward speed builds up in any other case.
    moveDirection.y -= gravity * Time.deltaTime;
    controller.Move(moveDirection * Time.deltaTime);
  }

  void MoveOnGround(){
    if (controller.isGrounded&myCurHealth>0&myCurOil>0) {
      moveDirection = new Vector3(0, 0, moveF);
      moveDirection = transform.TransformDirection(moveDirection);
      // Oil drains one unit per second of grounded driving, even at zero speed, so the default 200
      // lasts 200 seconds.
      myCurOil -= Time.deltaTime;
      if(myCurOil<=0.0){
        myCurOil = 0.0f;
        moveDirection = Vector3.zero;
      }
    }
  }  
  void moveForward(){
    // Each call adds speedStepPr times the frame time, e.g. 12 × 0.02 = 0.24. The check runs
    // before the add, so moveF can end just above 12.
    if(moveF<=speedStepPr){ 
      moveF+= speedStepPr*Time.deltaTime;
    }
  }
  void moveBack(){
    if(moveF>=-speedStepObr){ 
      moveF-= speedStepPr*Time.deltaTime;
    }
  }
  void turnRight(){
    if(moveF>=0){
      // Vector3.down times -speedRotate is +2 degrees about world Y per call and is not scaled by
      // frame time. When moveF is negative the direction flips, as when steering in reverse.
      transform.Rotate(Vector3.down*speedRotate*(-1),Space.World);
    }
    if(moveF<0){
      transform.Rotate(Vector3.down*speedRotate,Space.World);
    }
  }
  void turnLeft(){
    if(moveF>=0){
      transform.Rotate(Vector3.down*speedRotate,Space.World);
    }
    if(moveF<0){
      transform.Rotate(Vector3.down*speedRotate*(-1),Space.World);
    }
  }
  void OnTriggerEnter(Collider other) {
    if(other.collider.tag=="Amm"){
      if(myCurHealth>0){
        myCurHealth = myCurHealth - myAmmDamag;
        SoundCriticalBabah();
      }
      if(myCurHealth <= 0){
        // Four hits of 25 take the default 80 to 55, 30, 5 and -20. The last value is clamped to 0
        // before scene 4 loads.
        myCurHealth = 0;
        Application.LoadLevel(4);
      }
    }
  }
  void ChangeCamera(){
    CamKarta.enabled =!CamKarta.enabled;
    CamPricel.enabled =!CamPricel.enabled;
    tankPricel.active=!tankPricel.active;
    tankPricelT.active=!tankPricelT.active;
  }
  void DistanceToMishen(){
    RaycastHit hit;
    Physics.Raycast(gunObj.position, gunObj.forward, out hit, 500);
    // A zero distance is taken as no hit, which keeps the last distMishen and the LineFire state.
    if(hit.distance>0){
      distMishen = hit.distance;
      if (hit.collider.tag=="Unit"){
        LineFire.SetActive(true);
      }
      else{
        LineFire.SetActive(false);
      }
    }
  }
  void SoundCriticalBabah() {    
        AudioSource.PlayClipAtPoint(soundCritical, transform.position);
  }

  void OnGUI(){
    if(tankPricel.activeSelf){
      GUI.Label(new Rect((Screen.width/2)+80, Screen.height/2,100, 100), "Dist:"+distMishen);
    }
    GUI.skin = mySkin;
    Rect rect1 = new Rect(Screen.width/2-5, 60, 70, 15); 
    Rect rect2 = new Rect(Screen.width/2-135, 60, 70, 15); 
    // The bar width is 70 pixels times the ratio, e.g. 55/80 health draws about 48 pixels.
    GUI.Box(new Rect(Screen.width/2-5, 60, 70*myHealthBarLen, 15), " ", GUI.skin.GetStyle("fon"));
    GUI.Box(rect1, " ", GUI.skin.GetStyle("bar"));   
    GUI.Box(new Rect(Screen.width/2-135, 60, 70*myOilBarLen, 15), " ", GUI.skin.GetStyle("oil"));
    GUI.Box(rect2, " ", GUI.skin.GetStyle("bar"));
    if(PlayerPrefs.GetInt("LavelLang")==0){
      GUI.Label(new Rect(Screen.width/2-20, 10, 120, 20), "Enemy : "+Scoring+" / 6");
      GUI.Label(new Rect(Screen.width/2-20, 30, 120, 20), "Speed : "+(Mathf.Round(moveF)));
    }
    if(PlayerPrefs.GetInt("LavelLang")==1){
      GUI.Label(new Rect(Screen.width/2-20, 10, 120, 20), "Враги : "+Scoring+" / 6");
      GUI.Label(new Rect(Screen.width/2-20, 30, 120, 20), "Скорость : "+(Mathf.Round(moveF)));
    }
  }
}
