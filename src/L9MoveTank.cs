using UnityEngine;

/// <summary>
/// Player tank for this level; input arrives as NotificationCenter messages named after the methods
/// below, so renaming them breaks the controls.
/// </summary>
public class L9MoveTank : MonoBehaviour {
	
	public GameObject tankPricel; //Панорама прицел
	public GameObject tankPricelT; //Панорама пустой прицел
	public Transform gunObj; //Пушка танка
	public Camera CamKarta; //камера обзора карты
	public Camera CamPricel; //Камера прицела
	public float distMishen; //Расчет расстояния до цели FireRay на пушке танка
	
	private float moveF=0; //скорость движения Forward + Back
	public float speedStepPr = 12; // дельта скорости движения
	public float speedStepObr = 5; // дельта скорости отат
	private CharacterController controller;
	public float gravity = 20; //сила гравитации
	
	public int speedRotate = 2; //скорость поворота
	Vector3 moveDirection = Vector3.zero; //Направление движения
	
	public float myMaxHealth = 80; //мой запас XP
	public float myCurHealth = 80; //мой запас XP
	private float myHealthBarLen; //безмерное значение полоски здоровья. от 0 до 1.
	
	public float myMaxOil = 200; //мой запас горючего
	public float myCurOil = 200; //мой запас горючего
	float myOilBarLen; //безмерное значение полоски топлива. от 0 до 1.
	
	public GUISkin mySkin; //пользовательская графика
	
	public int Scoring;//сколько врагов уничтожил за уровень
	public int CoreTransp;//количество врагов на уровне для переходя на другой уровень
	
	public float myAmmDamag = 25; //Повреждения от вражеских снарядов
	public GameObject LineFire; //Компонент стрельбы
	
	public AudioClip soundCritical; //Звук попадания по танку
	
	
	void  Start () 
	{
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
	
	void  Update ()
	{
		// Bar fractions run 0 to 1 only while current stays within 0..max; a zero max divides by
		// zero.
		myHealthBarLen = myCurHealth / myMaxHealth; // Полоска здоровья танка
		
		myOilBarLen = myCurOil / myMaxOil; //полоска километража танка
		
		MoveOnGround ();//Прикрепляет перемещение танка к поверхности
		
		DistanceToMishen (); //Расчет расстояния до цели FireRay
		
		//Gravity!
		moveDirection.y -=(gravity)*Time.deltaTime;		
		// Runs every frame even when not grounded, so the tank keeps falling while airborne and
		// gravity keeps accumulating in y.
		controller.Move(moveDirection * Time.deltaTime);
		
	}
	
	void  MoveOnGround ()//Прикрепляет перемещение танка к поверхности
	{
		// Non-short-circuit & evaluates all three; horizontal direction is only rebuilt on the
		// ground, so with no health or fuel the last direction is kept.
		if(controller.isGrounded & myCurHealth>0 & myCurOil>0)
		{
			moveDirection = new Vector3(0,0,moveF);
			moveDirection = transform.TransformDirection(moveDirection);
			
			// Fuel burns 1 unit per second while grounded, even at zero speed: 200 fuel lasts 200
			// seconds.
			myCurOil = myCurOil - 1*Time.deltaTime;
			if(myCurOil<=0)
			{
				myCurOil=0;
				// Stops the tank on the frame fuel runs out; afterwards the grounded branch is
				// skipped.
				moveDirection = Vector3.zero;
			}
		}
	}
	
	void  moveForward () 
	{
		// Check runs before the add, so speed can overshoot the cap by one frame's step, e.g. 11.9
		// + 12*0.02 = 12.14.
		if(moveF<=speedStepPr)
		{
			moveF=moveF+speedStepPr*Time.deltaTime;
		}
	}
	
	void  moveBack () 
	{
		if(moveF>=-speedStepObr)
		{
			// Reverse uses the forward step as its rate; only the limit comes from speedStepObr.
			moveF=moveF-speedStepPr*Time.deltaTime;
		}
	}
	
	void  turnRight () 
	{
		// Turning is mirrored when reversing so the tank steers like a vehicle backing up.
		if(moveF>=0)
		{
			// Degrees per call, not scaled by deltaTime, so turn rate depends on how often the
			// message is sent.
			transform.Rotate(Vector3.down * speedRotate*-1, Space.Self);
		}
		if(moveF<0)
		{
			transform.Rotate(Vector3.down * speedRotate, Space.Self);
		}
	}
	void  turnLeft () 
	{
		if(moveF>=0)
		{
			transform.Rotate(Vector3.down * speedRotate, Space.Self);
		}
		if(moveF<0)
		{
			transform.Rotate(Vector3.down * speedRotate*-1, Space.Self);
		}
	}
	
	void OnTriggerEnter (Collider other) 
	{
		if (other.collider.tag == "Amm")
		{
			// A hit is only counted while alive; one 25-damage hit takes 80 health to 55.
			if(myCurHealth>0)
			{
				myCurHealth = myCurHealth - myAmmDamag;
				SoundCriticalBabah();
			}
			if(myCurHealth<=0)
			{
				myCurHealth = 0;	
				// Health at or below zero loads scene index 4.
				Application.LoadLevel(4);
			}			
		}		
	}
	
	void ChangeCamera ()
	{
		// Each toggle flips both cameras and both sight overlays, so they stay paired only if they
		// start opposite, as Start sets them.
		CamKarta.enabled = !CamKarta.enabled;
		CamPricel.enabled = !CamPricel.enabled;
		
		tankPricel.active = !tankPricel.active;
		tankPricelT.active=!tankPricelT.active;		
	}
	
	void DistanceToMishen ()
	{
		// High Accuracy:
		RaycastHit hit;
		Physics.Raycast(gunObj.position, gunObj.forward, out hit, 500);
		// A miss leaves distance 0, so the previous distance and LineFire state stay as they were.
		if(hit.distance>0)
		{
			distMishen=hit.distance;
			
			if(hit.collider.tag == "Unit")
			{
				LineFire.SetActive(true);
			}
			else
			{
				LineFire.SetActive(false);
			}
			
		}	
	}
	
	void SoundCriticalBabah ()
	{
		AudioSource.PlayClipAtPoint(soundCritical, transform.position);
	}
	
	void OnGUI()
	{
		if(tankPricel.activeSelf)
		{
			// Distance shown only in the gunsight view.
			GUI.Label(new Rect(Screen.width/2+80, Screen.height/2, 100, 100), "Dist:"+distMishen);
		}
		
		GUI.skin = mySkin;
		
		////////////////////////////Полоса прогресса///////////////////			
		
		Rect eBarOil = new Rect(Screen.width/2-135, 60, 70, 15);//место лк отображения полоски
		Rect eBarHealth = new Rect(Screen.width/2-5, 60, 70, 15);//место лк отображения полоски
		
		// Fill width scales with the fraction: 40/80 health draws 35 of 70 pixels; the "bar" frame
		// is drawn over it.
		GUI.Box(new Rect(Screen.width/2-5, 60, 70*myHealthBarLen, 15), " ", GUI.skin.GetStyle("fon"));//Полоска здоровья	
		GUI.Box(eBarHealth, " ", GUI.skin.GetStyle("bar"));//Вывод Полоски		
		
		GUI.Box(new Rect(Screen.width/2-135, 60, 70*myOilBarLen, 15), " ", GUI.skin.GetStyle("oil"));//Полоска топлива	
		GUI.Box(eBarOil, " ", GUI.skin.GetStyle("bar"));//Вывод Полоски 		
		
		// Language 0 is English, 1 Russian; any other value shows neither label.
		if(PlayerPrefs.GetInt("LavelLang")==0)
		{
			// Enemy total is written into the text as 11 rather than read from CoreTransp.
			GUI.Label(new Rect(Screen.width/2-20, 10, 120, 20), "Enemy : "+Scoring+" / 11");
			GUI.Label(new Rect(Screen.width/2-20, 30, 120, 20), "Speed : "+Mathf.Round(moveF));
		}
		if(PlayerPrefs.GetInt("LavelLang")==1)
		{
			GUI.Label(new Rect(Screen.width/2-20, 10, 120, 20), "Враги : "+Scoring+" / 11");
			GUI.Label(new Rect(Screen.width/2-20, 30, 120, 20), "Скорость : "+Mathf.Round(moveF));
		}		
		
	}
}
