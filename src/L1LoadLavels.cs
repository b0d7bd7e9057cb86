using UnityEngine;

public class L1LoadLavels : MonoBehaviour {
	
	public GUISkin load;
	private AsyncOperation AsOP;
	float progresLoading; //Счетчик загрузки уровня
	int RoundLoading; //скругление счетчика до числа
	public bool buttonLoad = false; // Инфо о загрузке окончательной	
	public Transform buttonTexture; // Ссылка
	
	public GameObject Rus1; //Ссылка на тригерный объект
	public GameObject Rus2; //Ссылка на тригерный объект
	public GameObject Rus3; //Ссылка на тригерный объект
	public GameObject Rus4; //Ссылка на тригерный объект
	public GameObject Rus5; //Ссылка на тригерный объект
	public GameObject Rus6; //Ссылка на тригерный объект
	public GameObject Rus7; //Ссылка на тригерный объект
	
	public GameObject Eng1; //Ссылка на тригерный объект
	public GameObject Eng2; //Ссылка на тригерный объект
	public GameObject Eng3; //Ссылка на тригерный объект
	public GameObject Eng4; //Ссылка на тригерный объект
	public GameObject Eng5; //Ссылка на тригерный объект
	public GameObject Eng6; //Ссылка на тригерный объект
	public GameObject Eng7; //Ссылка на тригерный объект
	
	void Start () 
	{
		
		// Start button hidden until both the load and the fake counter are nearly done.
		buttonTexture.guiTexture.enabled=false;
		
		// Only Lavel 3 starts a load; otherwise AsOP stays null and OnGUI skips the bar.
		if(PlayerPrefs.GetInt("Lavel") == 3) // промежуточный уровень
		{
			AsOP = Application.LoadLevelAsync(6);
			// Scene 6 loads in the background but is held back until the player clicks.
			AsOP.allowSceneActivation = false;
		}
		
		if(PlayerPrefs.GetInt("LavelLang")==0) //Английский язык
			{ 
				Eng1.SetActive(true);
				Eng2.SetActive(true);
				Eng3.SetActive(true);
				Eng4.SetActive(true);
				Eng5.SetActive(true);
				Eng6.SetActive(true);
				Eng7.SetActive(true);
				
				Rus1.SetActive(false);
				Rus2.SetActive(false);
				Rus3.SetActive(false);
				Rus4.SetActive(false);
				Rus5.SetActive(false);
				Rus6.SetActive(false);
				Rus7.SetActive(false);
			}				
			
		if(PlayerPrefs.GetInt("LavelLang")==1) //Русский язык
			{ 
				Eng1.SetActive(false);
				Eng2.SetActive(false);
				Eng3.SetActive(false);
				Eng4.SetActive(false);
				Eng5.SetActive(false);
				Eng6.SetActive(false);
				Eng7.SetActive(false);
				
				Rus1.SetActive(true);
				Rus2.SetActive(true);
				Rus3.SetActive(true);
				Rus4.SetActive(true);
				Rus5.SetActive(true);
				Rus6.SetActive(true);
				Rus7.SetActive(true);
			}
	}
	
	void OnMouseUp()// Пользователь нажал на текстуру
	{
		
		// buttonLoad is never set by this script, so it must be set from elsewhere before the
		// click takes effect.
		if(buttonLoad) //ТГ кнопки Если значение равно этому
		{
			AsOP.allowSceneActivation = true; //Загружает все!
		}
	}
	
	void OnGUI()
	{
		GUI.skin = load; //Устанавливает указаный скин для пользовательского интерфейса.
		
		// Display counter rises 25 per second, reaching about 100 after 4 seconds regardless of
		// real load progress.
		if (progresLoading <= 100 && Event.current.type == EventType.Repaint)
		{
			progresLoading = progresLoading + Time.deltaTime*25;
			RoundLoading = Mathf.RoundToInt(progresLoading);
		}
		
		
		// Real progress stays near 0.9 while activation is held, so the check uses 0.8.
		if(AsOP != null && AsOP.progress>0.8f &RoundLoading>98)
		{
		  buttonTexture.guiTexture.enabled=true;	
		}
		
		
		
		if (AsOP != null)
		{			
			//Место состояния полоски загрузки уровня
			Rect ProgresBar = new Rect(Screen.width/2-50,Screen.height/2+200, 100, 20);//Cозданы полоски перемещения
			//Полоса\здоровья +++++++++++++++++++++++++++++++
			
			GUI.Box(new Rect(Screen.width/2-50,Screen.height/2+200,1*RoundLoading,20), " ", GUI.skin.GetStyle("xpEnemy"));
			//Вывод Полоски+++++++++++++++++++++++++++++
			GUI.Box(ProgresBar, " ", GUI.skin.GetStyle("bar"));
		}
		
	}
		
	
	
}
