/*
 * Drives the player's tank through a CharacterController. Start registers for NotificationCenter
 * messages, and those message handlers change the signed speed moveF or rotate the body. Each
 * frame Update turns moveF into motion along the tank's facing, adds gravity, and drains fuel
 * while the tank is grounded. Ammo triggers cost health, and at zero health scene 4 is loaded. A
 * raycast from the gun records the distance to whatever it hits and shows the fire line on a Unit.
 * OnGUI draws the health and fuel bars, the distance readout in sight view, and the enemy count
 * and speed.
 */
using UnityEngine;

public class L10MoveTank : MonoBehaviour
{
    /// <summary>
    /// Upper limit for moveF when moving forward.
    /// </summary>
    public float speedStepPr = 12f;		     // вперед speed // скорость передвижения
    /// <summary>
    /// Limit for how far negative moveF may go when reversing.
    /// </summary>
    public float speedStepObr = 5f;			 // speed // скорость передвижения
    
	public float gravity = 20.0f;            // world.gravity //гравитация 
	
	/// <summary>
	/// Degrees turned per turn message; the turn is not scaled by frame time.
	/// </summary>
	public int speedRotate = 2;             // скорость поворота
	
	public GameObject tankPricel; 			 // объект Tank Pricel
    public GameObject tankPricelT;
    
    public Transform gunObj; 				 // объект GunCannon
    
	public Camera CamKarta;
    public Camera CamPricel;
    
    public float distMishen;
    
	float myHealthBarLen;
	float myOilBarLen;
	public float myMaxHealth = 80;
	public float myCurHealth = 80;
	public float myMaxOil = 200;
	public float myCurOil = 200;
	public float myAmmDamag = 25;
	
	public GUISkin mySkin;
	
	public int Scoring;
	public int CoreTransp;
	
	public GameObject LineFire;
	
	/// <summary>
	/// The horizontal part is rebuilt each grounded frame, while y keeps collecting gravity between
	/// rebuilds.
	/// </summary>
	private Vector3 moveDirection = Vector3.zero;
    private float moveF;
    private CharacterController controller;
    
    public AudioClip soundCritical;
    	
	void Start () 
	{
        controller = GetComponent <CharacterController>(); //ссылка есть объект
        								   		 	       // Character Controller (Script)
        
        CamKarta.enabled = true;
        CamPricel.enabled = false;
        
        tankPricel.SetActive(false);
        tankPricelT.SetActive(true);
        
        LineFire.SetActive(false);
        
      	NotificationCenter.DefaultCenter.AddObserver (this, "turnRight");
		NotificationCenter.DefaultCenter.AddObserver (this, "turnLeft");
		NotificationCenter.DefaultCenter.AddObserver (this, "moveForward");
		NotificationCenter.DefaultCenter.AddObserver (this, "moveBack");
		NotificationCenter.DefaultCenter.AddObserver (this, "ChangeCamera");	
	}
	
	void Update () 
	{
	// Fractions from 0 to 1 scale the 70 px bars; for example, 60/80 gives 0.75, or 52.5 px.
	myHealthBarLen = myCurHealth/myMaxHealth;
	myOilBarLen = myCurOil/myMaxOil;
	
	// MoveOnGround runs first: on grounded frames it resets y to 0, and gravity then adds only one
	// frame's downward push; in the air y keeps growing.
	MoveOnGround();
	DistanceToMishen();
	moveDirection.y -= gravity * Time.deltaTime;
	controller.Move(moveDirection * Time.deltaTime);
	}
	
void MoveOnGround() // Движение по земле
	{
		if (controller.isGrounded & myCurHealth > 0 & myCurOil > 0 ) // проверка - земля
		{ 
        moveDirection = new Vector3(0, 0, moveF);
		// Converts the local forward speed into world space, so moveF always follows the tank's
		// facing.
		moveDirection = transform.TransformDirection(moveDirection);
		
		// Fuel drops one unit per grounded second even at zero speed, so a full 200 lasts about
		// 200 seconds.
		myCurOil -= Time.deltaTime;
        if (myCurOil <= 0) 
            {
            myCurOil = 0;
            moveDirection = Vector3.zero;
            }
        }
	}
	
	void moveForward() // Движение вперед
	{
		// The limit is checked before adding, so moveF can end one step past speedStepPr, e.g.
		// 11.9 becomes about 12.1 at 60 fps.
		if (moveF <= speedStepPr)
		{
		moveF += speedStepPr * Time.deltaTime;
		}
	}
	void moveBack() // Движение назад
	{
		if (moveF >= - speedStepObr)
		{
		// Decreases at the forward rate speedStepPr per second until moveF passes -speedStepObr.
		moveF -= speedStepPr * Time.deltaTime;
		}
	}	
	
	void turnRight() // Поворот вправо
	{
		// Vector3.down times -1 points up, which turns right; when reversing the sign is swapped
		// so the steering works like a reversing car.
		if (moveF >= 0)
		{
		transform.Rotate(Vector3.down * speedRotate * -1, Space.World); // поворот вправо (в лево -  положительное)
		}
		
		if (moveF < 0)
		{
		transform.Rotate(Vector3.down * speedRotate, Space.World); // поворот вправо (в лево -  положительное)
		}
	}
	
	void turnLeft() // Поворот влево
	{
		if (moveF >= 0)
		{
		transform.Rotate(Vector3.down * speedRotate, Space.World); // поворот влево (вправо - отрицательное)
		}
		
		if (moveF < 0)
		{
		transform.Rotate(Vector3.down * speedRotate * -1, Space.World); // поворот влево (вправо - отрицательное)
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
	    // Each hit costs 25 health: starting from 80, the fourth hit goes to -20, which is clamped
	    // to 0 and loads scene 4.
	    if (other.collider.tag == "Amm")
		 {
			if (myCurHealth > 0) 
			{
			myCurHealth = myCurHealth - myAmmDamag;
			SoundCriticalBabah();
			}
			if (myCurHealth <= 0)
			{
			myCurHealth = 0;
			Application.LoadLevel(4);
			}
		}
	}
	
	void ChangeCamera() // Выбор камеры
	{
	// Start enables exactly one camera and one sight object, so flipping both pairs keeps exactly
	// one of each active.
	CamKarta.enabled =!CamKarta.enabled;
	CamPricel.enabled =!CamPricel.enabled;
		
	tankPricel.active =!tankPricel.active;
	tankPricelT.active =!tankPricelT.active;
	}
	
	void DistanceToMishen()
	{
	RaycastHit hit;
 	
	// The ray is limited to 500 units; on a miss, distMishen and LineFire keep their previous
	// values.
	if(Physics.Raycast(gunObj.position, gunObj.forward , out hit, 500.0f))
    	{
    	if(hit.distance > 0) 
    		{
    		distMishen = hit.distance;
    		
    		if (hit.collider.tag == "Unit") // если коллайдер попал на другой объект
    			{
    			LineFire.SetActive(true);
    			}
    		else
    			{
    			LineFire.SetActive(false);
    			}
    		}
        }
	}
	
	 void SoundCriticalBabah()
	{
	AudioSource.PlayClipAtPoint(soundCritical, transform.position);
	}
	
	
	
	
	void OnGUI()
	{
	 if (tankPricel.activeSelf)
	 {
     GUI.Label (new Rect (Screen.width/2 + 80, Screen.height/2, 100, 100), "Dist:" + distMishen);
	 }
	 
	GUI.skin = mySkin;
	
	Rect barShadRectHealth = new Rect (Screen.width/2 - 5, 60, 70 , 15);
    Rect barShadRectOil = new Rect (Screen.width/2 - 135, 60, 70 , 15);
    
    // Each fill is drawn before its "bar" frame; the fuel bar sits 130 px left of the health bar.
    GUI.Box (new Rect (Screen.width/2 - 5, 60, 70 * myHealthBarLen, 15), " ", GUI.skin.GetStyle ("fon"));
    GUI.Box (barShadRectHealth, " ", GUI.skin.GetStyle ("bar"));
	GUI.Box (new Rect (Screen.width/2 - 135, 60, 70 * myOilBarLen, 15) , " ", GUI.skin.GetStyle ("oil"));
	GUI.Box (barShadRectOil, " ", GUI.skin.GetStyle ("bar"));
	
	if (PlayerPrefs.GetInt("LavelLang") == 0)
	{
	GUI.Label (new Rect (Screen.width/2 - 20, 10, 120, 20), "Enemy : " + Scoring + " / 12");
	GUI.Label (new Rect (Screen.width/2 - 20, 30, 120, 20), "Speed : " + Mathf.Round(moveF));
	}
	
	if (PlayerPrefs.GetInt("LavelLang") == 1)
	{
	GUI.Label (new Rect (Screen.width/2 - 20, 10, 120, 20), "Враги : " + Scoring + " / 12");
	GUI.Label (new Rect (Screen.width/2 - 20, 30, 120, 20), "Скорость : " + Mathf.Round(moveF));
	}
	}
}
