using UnityEngine;

/// <summary>
/// The capture timer counts down only while a Player-tagged collider stays inside this trigger, and
/// leaving resets it to the full 60 seconds, so the capture has to be held continuously.
/// </summary>
public class L1finishTime : MonoBehaviour {

	//Обьект  Gui Text
	public GUIText guiTime;

	//Меню которое включиться когда мы наберем 100 очков
	public  Transform VictoryTime;

	//Звуковой сигнал победы
	public AudioClip VictoryTimeFlag;

	//Отчет Таймера захвата флага
	public float Dtime = 60;

	//Если будет пройден 3 уровень в перемен будем равно 3
	public int CoreLavelTime = 3;

	void Start () {
	//При старте скрипта - отключаем таймер
	guiTime.guiText.enabled = false;
	}


	void OnTriggerStay(Collider other){
		//При нахождении игрока на триггер таймера захвата флага
		if (other.CompareTag("Player")){

			//Если таймер показания отчета таймера меньше 60
			if (Dtime <= 60) {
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
					// NextLavel is only raised, never lowered, so replaying an earlier level
					// cannot take away progress already unlocked.
					PlayerPrefs.SetInt("NextLavel", CoreLavelTime);
				}
				
				//Активируем победу за счет этого запускается звук победы за уровень
				SoundVictoryTime();
				
				//включаем окошко победы
				VictoryTime.guiTexture.enabled = true;
				
				//Запускаем 1 уровен
				Application.LoadLevel(1);
			}
		}
	}
	

	void OnTriggerExit(Collider other){
		//При выходе с триггера захвата флага - отключаем таймер захвата флага
		if (other.CompareTag("Player")){
			guiTime.guiText.enabled = false;
			// The reset value must stay in step with the 60 checked in OnTriggerStay, or the
			// countdown will not restart on the next entry.
			Dtime = 60;
		}
	}


	void SoundVictoryTime(){
		//Звук победы за уровень
		AudioSource.PlayClipAtPoint(VictoryTimeFlag,transform.position);
	}
}
