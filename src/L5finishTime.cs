using UnityEngine;

	public class L5finishTime: MonoBehaviour{
	
	// Объект для отображения текста.
	public GUIText guiTime;
		
		/// <summary>
		/// Seconds left in the capture; counts down only while a Unit stays inside, and an exit
		/// that leaves no Unit inside resets it to 120.
		/// </summary>
		public float Dtime = 120;
		public int CoreLavelTime = 6;
		// The moment already counted, so units inside together count each moment once.
		float countedTime = -1;
		
		
		// Вызывается перед первым кадром: отключаем его.
		void Start(){
			guiTime.guiText.enabled = false;
		}
		
		// Вызывается, пока объект находится в триггере.
		void OnTriggerStay(Collider other){
		
			// Если объект пометочен как юнит:
			if (other.CompareTag("Unit")){
		
				// Показать GUIText
				if(Dtime<=120 && countedTime != Time.time){
				countedTime = Time.time;
				guiTime.guiText.enabled=true;
				guiTime.text="Захват флага: " + Mathf.Round(Dtime);
				// At 60 fps this removes about 0.0167 per frame, so 120 takes about two minutes of
				// continuous presence.
				Dtime = Dtime - 1 * Time.deltaTime;
				}
				
				// Если время истекло, завершаем уровень.
				if (Dtime<=0){
				   Dtime =0;	
					
				   // Открываем следующий уровень и загружаем сцену.	
				   if (PlayerPrefs.GetInt("NextLavel") < CoreLavelTime){
		             PlayerPrefs.SetInt("NextLavel", CoreLavelTime);
			       }
				Application.LoadLevel(4);
				}
				
 
			}
		}
		
		// Вызывается после окончания столкновения.
		void OnTriggerExit(Collider other){
			// Если объект столкнулся ..
			// Another unit that counted this moment still holds the flag.
			if (other.CompareTag("Unit") && countedTime != Time.time){
			
				// Убрать видимость GUIText'a
				guiTime.guiText.enabled=false;
				Dtime =120;
			}
		}
	}
