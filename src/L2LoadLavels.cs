using UnityEngine;

/// <summary>
/// The next scene loads in the background but stays inactive until the button is clicked, so the
/// player decides when to continue.
/// </summary>
public class L2LoadLavels : MonoBehaviour {

	//ГУИ для шрифта
	public GUISkin load;

	//Переменная класса AsOP
	private AsyncOperation AsOP;

	//Сохранение значение в переменную типа float 100%
	private float progresLoading;

	//Округления int в сумировании float 100%
	private int RoundLoading;

	//Проверка если кнопка загрузки = true
	public bool buttonLoad;

	//Текстура главного меню
	public Transform buttonTexture;

	//Обьекты
	public GameObject Rus1,Rus2,Rus3,Rus4,Rus5,Eng1,Eng2,Eng3,Eng4,Eng5;


	void Start () {
		//Отключение обьекта текстур меню
		buttonTexture.guiTexture.enabled = false;

		
		//Если завершен Lavel = 4
		if(PlayerPrefs.GetInt("Lavel") == 4){

			//Вызов списка сцены
			AsOP = Application.LoadLevelAsync(8);

			//Запрет активации сцены после загрузки
			AsOP.allowSceneActivation = false;
		}
		//Если текущий язык Eng загружаем текст меню на английском языке
		if(PlayerPrefs.GetInt("LavelLang") == 0){
			Eng1.SetActive(true);
			Eng2.SetActive(true);
			Eng3.SetActive(true);
			Eng4.SetActive(true);
			Eng5.SetActive(true);
			Rus1.SetActive(false);
			Rus2.SetActive(false);
			Rus3.SetActive(false);
			Rus4.SetActive(false);
			Rus5.SetActive(false);
		}
		//Если текщий язык Rus загружаем текст на русском языке
		if(PlayerPrefs.GetInt("LavelLang") == 1){
			Eng1.SetActive(false);
			Eng2.SetActive(false);
			Eng3.SetActive(false);
			Eng4.SetActive(false);
			Eng5.SetActive(false);
			Rus1.SetActive(true);
			Rus2.SetActive(true);
			Rus3.SetActive(true);
			Rus4.SetActive(true);
			Rus5.SetActive(true);
		}
		
	}


	void OnMouseUp(){
		//При нажатии левой кнопки мыши будет запущена сцена
		if(buttonLoad){
			// AsOP is only created when Lavel equals 4, so this line needs that state to have been
			// set before Start.
			AsOP.allowSceneActivation = true;
		}
	}


	void OnGUI (){
		//Подключение ГУИ
		GUI.skin = load;

		//Если загруженых текст меньше 100 единиц
		if(progresLoading <= 100 && Event.current.type == EventType.Repaint){

			//С течением времени будет плавно нарастать 100 единиц
			progresLoading+= Time.deltaTime*25;

			//Будет округлять последнее число за перемен RoundLoading
			RoundLoading = Mathf.RoundToInt(progresLoading);
		}

		//Если сумировано 80% загрузки из 100%
		if (AsOP != null && AsOP.progress>.8f && RoundLoading > 98)buttonTexture.guiTexture.enabled = true;

		// The bar fills at 25 per second, so it reaches 100 after about 4 seconds regardless of
		// real progress; the button waits for both this and async progress above 0.8.
		if(AsOP != null){

		//Переменная для шкалы загрузки
		Rect ProgresBar = new Rect(Screen.width/2 - 50,Screen.height/2 + 200,100,20);

		//Переменная больший размер
		GUI.Box(new Rect(Screen.width/2 - 50,Screen.height/2 + 200, 1 * RoundLoading,20)," ", GUI.skin.GetStyle("xpEnemy"));

		//Переменная меньший размер
		GUI.Box(ProgresBar," ", GUI.skin.GetStyle("bar"));
		}
	}
}
