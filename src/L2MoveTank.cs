using UnityEngine;

/// <summary>
/// Movement, fuel and health bars are driven here; the movement and camera methods are called by
/// name through NotificationCenter observers rather than from Update.
/// </summary>
public class L2MoveTank : MonoBehaviour {

	//Обьект внутренний прицел радиус 250
	public GameObject tankPricel;

	//Обьект внутренний прицел радиус 500
	public GameObject tankPricelT;

	//Обьект вектор расстояния пуленепробиваемого стекла для стрельбы
	public Transform gunObj;

	//Обьекты камер в режиме карта и прицел
	public Camera CamKarta, CamPricel;

	//Переменная очков победы
	public int Scoring;

	//Переменная дистанции
	public float distMishen = 0f;

	//Переменные шкалы Оил и Здоровья
	private float myHealthBarLen, myOilBarLen;

	//Скин интерфейса шрифта
	public GUISkin mySkin;

	//Звук критического удара
	public AudioClip soundCritical;

	//Обьект линии для взаимодействию с врагом
	public GameObject LineFire;


	//Параметры для шкал Оил и Здоровья
	public float myMaxHealth = 80f,myCurHealth = 80f;
	/// <summary>
	/// The bar widths in OnGUI are ratios of current to maximum, so a maximum of zero would divide
	/// by zero.
	/// </summary>
	public float myMaxOil = 200f,myCurOil = 200f;

	//Урон от пушек вражеского танка Enemy
	public float myAmmDamag = 25f;

	//Параметры скорости перемещения вперед и перемещения назад
	public float speedStepPr = 12f,speedStepObr = 5f;

	//Сила притяжения
	public float gravity = 20f;

	//Перемен float популярный вектор
	private float moveF;

	//Параметр скорости вращения
	public int speedRotate = 2;

	//Переменная нормализованый
	private Vector3 moveDirection = Vector3.zero;

	//Класс CharacterController
	private CharacterController controller;


	void Start () {

		//Записываем значение в переменную controller
		controller = GetComponent<CharacterController>();


		//Включаем карту
		CamKarta.enabled=true;

		//Отключаем прицел
		CamPricel.enabled=false;

		//Отключаем внутренний прицел 250
		tankPricel.SetActive(false);

		//Включаем внутренний прицел 500
		tankPricelT.SetActive(true);

		//Отключаем линию для взаимодействия с Enemy
		LineFire.SetActive(false);


		//Добавляем наблюдателя события
		NotificationCenter.DefaultCenter.AddObserver(this,"turnRight");

		//Добавляем наблюдателя события
		NotificationCenter.DefaultCenter.AddObserver(this,"turnLeft");

		//Добавляем наблюдателя события
		NotificationCenter.DefaultCenter.AddObserver(this,"moveForward");

		//Добавляем наблюдателя события
		NotificationCenter.DefaultCenter.AddObserver(this,"moveBack");

		//Добавляем наблюдателя события
		NotificationCenter.DefaultCenter.AddObserver(this,"ChangeCamera");



	}

	void Update () {

		//Вычисляем скорость конца типа float
		myHealthBarLen = myCurHealth/myMaxHealth;
		// Example: 100 fuel out of 200 gives a ratio of 0.5, drawing a 35 pixel fill in the 70
		// pixel frame.
		myOilBarLen = myCurOil/myMaxOil;

		//Вызов функции MoveOnGround()
		MoveOnGround();

		//Вызов функции DistanceToMishen()
		DistanceToMishen();


		//Приспособление силы к вектору перемещения
		moveDirection.y -= gravity * Time.deltaTime;


		//Вычислять скорость от движения приспосабливать Time.deltaTime
		controller.Move(moveDirection * Time.deltaTime);
	}


	/// <summary>
	/// Driving needs ground contact, health and fuel all above zero; fuel drains 1 per second
	/// whenever the tank is grounded, even at zero speed.
	/// </summary>
	void MoveOnGround(){

		//Если элемент CharacterController будет соприкосаться с элементом Ground и здоровье Player будет больше нуля и Oil будет больше нуля
		if (controller.isGrounded && myCurHealth>0 && myCurOil>0) {
			//Заносим переменную moveF в moveDirection и обнуляем x z у начального
			moveDirection = new Vector3(0f, 0, moveF);

			//Вектор направления локального пространства в мировое пространство
			moveDirection = transform.TransformDirection(moveDirection);

			//С каждым отнимается 1 в перемен myCurOil
			myCurOil-= 1*Time.deltaTime;

			//Если myCurOil будет меньше или равно нулю
			if (myCurOil<=0){

				//myCurOil = 0
				myCurOil = 0;

				//Вектор трансформации в ноль
				moveDirection = Vector3.zero;
			}
		}
	}
	

	/// <summary>
	/// The check happens before adding, so moveF can overshoot speedStepPr by one frame's step.
	/// </summary>
	void moveForward(){

		//Если переменная moveF будет меньше равно чем переменная speedStepPr
		if(moveF <= speedStepPr){

			//С течением времени будет переменную moveF будет плавно повышать значение в зависимости от переменной speedStepPr
			moveF += speedStepPr *Time.deltaTime;
		}
	}
	

	/// <summary>
	/// Reverse is limited near -speedStepObr but slows at the speedStepPr rate, so braking is as
	/// fast as accelerating.
	/// </summary>
	void moveBack(){

		//Если будет переменная moveF будет больше или равно чем speedStepObr
		if(moveF >= -speedStepObr){

			//С течением врмени обработка будет плавное снижения значения от переменной speedStepPr к переменной moveF 
			moveF -= speedStepPr *Time.deltaTime;
		}
	}

	/// <summary>
	/// The turn direction flips when moving backwards so steering feels like a real vehicle in
	/// reverse, and rotation is per call, not scaled by frame time.
	/// </summary>
	void turnRight(){

		//Если змейнная moveF будет больше или равно 0
		if(moveF >= 0){

			//Разворот обьекта Player на право в значение -1
			transform.Rotate(Vector3.down * speedRotate * -1, Space.World);
		}

		//Если змейнная moveF будет меньше 0
		if(moveF < 0){

			//Разворот обьекта Player в право
			transform.Rotate(Vector3.down * speedRotate, Space.World);
		}
	}

	void turnLeft(){

		//Если змейнная moveF будет больше или равно 0
		if(moveF >= 0){

			//Разворот обьекта Player в лево
			transform.Rotate(Vector3.down * speedRotate, Space.World);
		}

		//Если змейнная moveF будет меньше 0
		if(moveF < 0){

			//Разворот обьекта Player на лево в значение -1
			transform.Rotate(Vector3.down * speedRotate * -1, Space.World);
		}
	}


	/// <summary>
	/// Each Amm hit removes myAmmDamag, so 80 health survives three hits of 25 and the fourth sends
	/// the game to scene 4.
	/// </summary>
	void OnTriggerEnter (Collider other){

		//Если Тэг снаряда будет равно Amm
		if(other.collider.tag == "Amm"){

			//Если myCurHealth больше 0
			if (myCurHealth > 0){

				//Enemy попавший в Player 25 урона
				myCurHealth = myCurHealth - myAmmDamag;

				//Вызов функции SoundsCriticalBabah()
				SoundCriticalBabah();
			}

			//Если myCurHealth = 0
			if (myCurHealth <= 0){

				//myCurHealth будет равно 0
				myCurHealth = 0;

				//Запускаем сцену Lavel = 4
				Application.LoadLevel(4);
			}
		}
	}

	/// <summary>
	/// Both cameras and both sights are toggled together, so they must start in opposite states as
	/// set in Start.
	/// </summary>
	void ChangeCamera(){

		//Переключаем камеру карты
		CamKarta.enabled=!CamKarta.enabled;

		//Переключаем камеру прицела
		CamPricel.enabled=!CamPricel.enabled;


		//Переключаем внутренний прицел 250
		tankPricel.active = !tankPricel.active;

		//Переключаем внутренний прицел 500
		tankPricelT.active = !tankPricelT.active;
	}


	/// <summary>
	/// A ray that hits nothing leaves distance at 0, so distMishen and LineFire keep their previous
	/// values when aiming at empty space.
	/// </summary>
	void DistanceToMishen () {

		//Создаем переменную класса RayCast
		RaycastHit hit;

		//Создаем луч в точке gunObj с вправо говорит forward и на 500 метров
		Physics.Raycast(gunObj.position, gunObj.forward, out hit,500);

		//Если будет проверка расстояния и попадут в цель
		if(hit.distance>0){

			//Переменная distMishen будет равно дистанции луча
			distMishen = hit.distance;

			//Если тэг будет равно Unit
			if(hit.collider.tag == "Unit"){

				//Включаем обьект linefire
				LineFire.SetActive(true);
			}

			else 

				//Отключаем обьект linefire
				LineFire.SetActive(false);

		}
	}


	void  SoundCriticalBabah(){
		//Обьект звука при получаемого урона на позиции Player
		AudioSource.PlayClipAtPoint(soundCritical,transform.position);
	}


	/// <summary>
	/// The distance label is drawn before the custom skin is applied, so it uses the skin left from
	/// the previous frame.
	/// </summary>
	void OnGUI (){

		//Вывод дистанции до цели в режиме прицела
		if(tankPricel.activeSelf)GUI.Label(new Rect(Screen.width/2+80, Screen.height/2, 100, 100),"Dist:" + distMishen);

		//Включение нашего ГУИ нового интерфейса
		GUI.skin = mySkin;

		//Рамки шкал Здоровья и Оил
		Rect bar = new Rect( Screen.width/2 -5 , 60 , 70 , 15);
		Rect baroil = new Rect(Screen.width/2-135,60 , 70 , 15);
		
		// Шкала Здоровья больший размер
		GUI.Box (new Rect( Screen.width/2 -5 , 60, 70 * myHealthBarLen ,15) ," ", GUI.skin.GetStyle("fon"));
		
		//Шкала Здоровья меньший размер
		GUI.Box (bar, " ", GUI.skin.GetStyle("bar"));
		
		// Шкала Оил больший размер
		GUI.Box (new Rect( Screen.width/2 - 135, 60, 70 * myOilBarLen ,15) ," ", GUI.skin.GetStyle("oil"));
		
		//Шкала Оил меньший размер
		GUI.Box (baroil, " ", GUI.skin.GetStyle("bar"));
		
		//Шрифт для переменной Scoring и переменной moveF
		
		//Если текущий язык Eng загружаем текст на Английском языке
		if(PlayerPrefs.GetInt("LavelLang") == 0){
			// The label total of 4 is fixed text and does not read any enemy count.
			GUI.Label(new Rect(Screen.width/2-20,10,120,20),"Enemy : "+Scoring+" / 4");
			GUI.Label(new Rect(Screen.width/2-20,30,120,20),"Speed : "+Mathf.Round(moveF));
		}
		
		//Если текщий язык Rus загружаем текст на Русском языке
		if(PlayerPrefs.GetInt("LavelLang") == 1){
			GUI.Label(new Rect(Screen.width/2-20,10,120,20),"Враги : "+Scoring+" / 4");
			GUI.Label(new Rect(Screen.width/2-20,30,120,20),"Скорость : "+Mathf.Round(moveF));
		}
	}

}
