using UnityEngine;

/// <summary>
/// Player tank for level 1; input arrives as NotificationCenter messages named after the methods
/// below, so renaming them breaks the controls.
/// </summary>
public class L1MoveTank : MonoBehaviour {
	
	public GameObject tankPricel; //Панорама прицел
	public GameObject tankPricelT; //Панорама пустой прицел
	public Transform gunObj; //Пушка танка
	public Camera CamKarta; //камера обзора карты
	public Camera CamPricel; //Камера прицела
	public float distMishen; //Расчет растояния до цели FireRay на пушке танка
	
	private float moveF=0; //скорость движения Forward + Back
	public float speedStepPr = 12; // дельта скорости движения
	public float speedStepObr = 5; // дельта скорости отат
	private CharacterController controller;
	
	public float gravity = 20; //сила гравитации
	
	public int speedRotate = 2; //скорость поворота
	Vector3 moveDirection = Vector3.zero; //Напрпаление движения
	
	public float myMaxHealth = 80; //мой запас XP
	public float myCurHealth = 80; //мой запас XP
	float myHealthBarLen; //безмерное значение полоски здоровья. от 0 до 1.
	
	public float myMaxOil = 200; //мой запас горючего
	public float myCurOil = 200; //мой запас горючего
	float myOilBarLen; //безмерное значение полоски топлива. от 0 до 1.
	
	public GUISkin mySkin; //пользовательская графика
	
	public int Scoring;//сколько врагов уничтожил за уровень
	
	public float myAmmDamag = 25; //Повреждения от вражеских снарядов
	public GameObject LineFire; //Компонент стрельбы
	
	public AudioClip soundCritical; //Ввук попадания по танку
	
	
	void  Start () 
	{
		controller = GetComponent <CharacterController>();//ВПОЛУЧИМ КОНТРОЛЛЕР 
		
		CamKarta.enabled = true; //Включить камеру
		CamPricel.enabled = false; // Выключить камеру
		
		tankPricel.SetActive(false);//Выключить
		tankPricelT.SetActive(true);//Включить
		
		LineFire.SetActive(false); //Выключить
			
		NotificationCenter.DefaultCenter.AddObserver(this, "turnRight"); // Code Event 1
		NotificationCenter.DefaultCenter.AddObserver(this, "turnLeft"); // Code Event 2
		NotificationCenter.DefaultCenter.AddObserver(this, "moveForward"); // Code Event 3
		NotificationCenter.DefaultCenter.AddObserver(this, "moveBack"); // Code Event 4
		NotificationCenter.DefaultCenter.AddObserver(this, "ChangeCamera"); // Code Event 6
		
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
		// Runs every frame even when not grounded, so gravity keeps accumulating in y while
		// airborne.
		controller.Move(moveDirection * Time.deltaTime);
		
	}
	
	void  MoveOnGround ()//Прикрепляет перемещение танка к поверхности
	{
		// Non-short-circuit & evaluates all three; direction is only rebuilt on the ground.
		if(controller.isGrounded & myCurHealth>0 & myCurOil>0)
		{
			moveDirection = new Vector3(0,0,moveF);
			moveDirection = transform.TransformDirection(moveDirection);
			
			// Burns 1 unit per second while grounded even at zero speed: 200 fuel lasts 200
			// seconds.
			myCurOil = myCurOil - 1*Time.deltaTime;
			if(myCurOil<=0)
			{
				myCurOil=0;
				moveDirection = Vector3.zero;
			}
		}
	}
	
	void  moveForward () // передвигаемся вперед, и танк повторяет движение
	{
		// Check runs before the add, so speed can overshoot the cap by one frame's step.
		if(moveF<=speedStepPr)
		{
			moveF=moveF+speedStepPr*Time.deltaTime;
		}
	}
	
	void  moveBack () //перемещаем назад и танк повторяет движение
	{
		if(moveF>=-speedStepObr)
		{
			// Reverse uses the forward step as its rate; only the limit comes from speedStepObr.
			moveF=moveF-speedStepPr*Time.deltaTime;
		}
	}
	
	void  turnRight () 
	{
		// Steering is mirrored when reversing.
		if(moveF>=0)
		{
			// Degrees per call, not scaled by deltaTime.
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
			// Damage only while alive; 80 health survives three hits and falls to zero on the
			// fourth.
			if(myCurHealth>0)
			{
				myCurHealth = myCurHealth - myAmmDamag;
				SoundCriticalBabah();
			}
			if(myCurHealth<=0)
			{
				myCurHealth = 0;	
				// Scene index 4 loads when health is gone.
				Application.LoadLevel(4);
			}			
		}		
	}
	
	void ChangeCamera ()
	{
		// Toggles keep cameras and overlays paired only because Start sets them opposite.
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
		// A miss leaves distance 0, so previous values stay.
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
			GUI.Label(new Rect(Screen.width/2+80, Screen.height/2, 100, 100), "Dist:"+distMishen);
		}
		
		GUI.skin = mySkin;
		
		////////////////////////////Полоса обзора Карты///////////////////			
		
		Rect eBarOil = new Rect(Screen.width/2-135, 60, 70, 15);//место лк отображения полоски
		Rect eBarHealth = new Rect(Screen.width/2-5, 60, 70, 15);//место лк отображения полоски
		
		// Fill is 70 pixels times the fraction, e.g. 100/200 fuel draws 35; the frame is drawn on
		// top.
		GUI.Box(new Rect(Screen.width/2-5, 60, 70*myHealthBarLen, 15), " ", GUI.skin.GetStyle("fon"));//Полоска здоровья	
		GUI.Box(eBarHealth, " ", GUI.skin.GetStyle("bar"));//Вывод Полоски		
		
		GUI.Box(new Rect(Screen.width/2-135, 60, 70*myOilBarLen, 15), " ", GUI.skin.GetStyle("oil"));//Полоска топлива	
		GUI.Box(eBarOil, " ", GUI.skin.GetStyle("bar"));//Вывод Полоски 		
		
		if(PlayerPrefs.GetInt("LavelLang")==0) //Если выбран Английский язык
		{
			// Enemy total for this level is written into the text as 3.
			GUI.Label(new Rect(Screen.width/2-20, 10, 120, 20), "Enemy : "+Scoring+" / 3");
			GUI.Label(new Rect(Screen.width/2-20, 30, 120, 20), "Speed : "+Mathf.Round(moveF));
		}
		if(PlayerPrefs.GetInt("LavelLang")==1) //Если русский язык
		{
			GUI.Label(new Rect(Screen.width/2-20, 10, 120, 20), "Враги : "+Scoring+" / 3");
			GUI.Label(new Rect(Screen.width/2-20, 30, 120, 20), "Скорость : "+Mathf.Round(moveF));
		}		
		
	}
}
