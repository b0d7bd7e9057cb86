using UnityEngine;

/// <summary>
/// Same countdown as the player's flag but triggered by Unit-tagged enemies; when an enemy holds
/// the flag for 60 seconds scene 4 loads.
/// </summary>
public class L2finishTime : MonoBehaviour {

	//Обьект  Gui Text
	public GUIText guiTime;

	//Отчет Таймера захвата флага
	public float Dtime = 60;

	//Если будет пройден 3 уровень в перемен будем равно 3
	public int CoreLavelTime = 3;

	// The moment already counted, so units inside together count each moment once.
	float countedTime = -1;

	void Start () {
	//При старте скрипта - отключаем таймер
	guiTime.guiText.enabled = false;
	}


	void OnTriggerStay(Collider other){
		//При нахождении обьекта Enemy на триггер таймера захвата флага
		if (other.CompareTag("Unit")){

			//Таймер захвата флага будер ативирован
			guiTime.guiText.enabled = true;

			//Если таймер показания отчета таймера меньше 60
			if (Dtime <= 60 && countedTime != Time.time) {
				countedTime = Time.time;
				//Включить таймер
				guiTime.guiText.enabled = true;
				//Текст таймера равен округленому числу переменной Dtime
				guiTime.text = "Захват флага: " + Mathf.Round(Dtime);
				//С каждым кадром таймера захвата флага отнимать 1 за счет это будет меняться значения в отчете таймер захвата флага
				Dtime -= 1 * Time.deltaTime;
			}

			
			//Если таймер захвата флага показывает 0 еденици
			if (Dtime<=0){
				//Показиния Dtime равно 0
				Dtime = 0;
				
				//Записываем значение в разноу памяти
				if(PlayerPrefs.GetInt("NextLavel") < CoreLavelTime){
					// Progress is saved before the scene change since LoadLevel ends this scene's
					// scripts.
					PlayerPrefs.SetInt("NextLavel", CoreLavelTime);
				}

				
				//Запускаем 4 уровень
				Application.LoadLevel(4);
			}
		}
	}
	
	
	void OnTriggerExit(Collider other){
		//При выходе с триггера захвата флага - отключаем таймер захвата флага
		// Another unit that counted this moment still holds the flag.
		if (other.CompareTag("Unit") && countedTime != Time.time){
			guiTime.guiText.enabled = false;
			Dtime = 60;
		}
	}
}
