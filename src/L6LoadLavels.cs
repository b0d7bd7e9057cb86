/*
 * Runs a loading screen: when the saved level value is 8 it loads scene 16 in the background with
 * activation held back, and it shows English or Russian text objects from the saved language
 * value. OnGUI fills a progress bar on its own timer, not on the load's progress. Once the timer
 * and the load are both far enough along, a button texture appears, and a mouse release with
 * buttonLoad set lets the scene activate.
 */
using UnityEngine;
 
public class L6LoadLavels : MonoBehaviour {
       public GUISkin load; 
        AsyncOperation AsOP;
    
        private float progresLoading = 0;
        private int RoundLoading = 0;
        public bool buttonLoad = false;
        public Transform buttonTexture;
	
        public GameObject Rus1;
        public GameObject Rus2;
        public GameObject Rus3;
        public GameObject Rus4;
        public GameObject Rus5;
        public GameObject Rus6;
        public GameObject Eng1;
        public GameObject Eng2;
        public GameObject Eng3;
        public GameObject Eng4;
        public GameObject Eng5;
        public GameObject Eng6;
	
        void Start () {
            buttonTexture.guiTexture.enabled = false;
            // For any other saved level AsOP stays null, so OnGUI never draws the bar or shows the
            // button.
            if(PlayerPrefs.GetInt("Lavel") == 8){
                AsOP = Application.LoadLevelAsync(16);
                AsOP.allowSceneActivation = false;}    
                
                // Value 0 shows the English set and value 1 the Russian set; any other value
                // leaves all twelve objects as the scene set them.
                if(PlayerPrefs.GetInt("LavelLang") == 0){
                        Eng1.SetActive(true);
                        Eng2.SetActive(true);
                        Eng3.SetActive(true);
                        Eng4.SetActive(true);
                        Eng5.SetActive(true);
                        Eng6.SetActive(true);
                        
                        Rus1.SetActive(false);
                        Rus2.SetActive(false);
                        Rus3.SetActive(false);
                        Rus4.SetActive(false);
                        Rus5.SetActive(false);
                        Rus6.SetActive(false);}
                
                if(PlayerPrefs.GetInt("LavelLang") == 1){
                        Eng1.SetActive(false);
                        Eng2.SetActive(false);
                        Eng3.SetActive(false);
                        Eng4.SetActive(false);
                        Eng5.SetActive(false);
                        Eng6.SetActive(false);
                        
                        Rus1.SetActive(true);
                        Rus2.SetActive(true);
                        Rus3.SetActive(true);
                        Rus4.SetActive(true);
                        Rus5.SetActive(true);
                        Rus6.SetActive(true);}
	}
    void OnMouseUp(){
        if(buttonLoad){
            AsOP.allowSceneActivation = true;}
    }
	
    void OnGUI(){     
        {GUI.skin = load;
                
            // Counting only Repaint events keeps a frame's other GUI events from adding extra
            // steps. At 25 units per second, 2 s gives 50 and a 50-pixel fill inside the 100-pixel
            // frame, and it passes 100 after about four seconds.
            if(progresLoading <= 100 && Event.current.type == EventType.Repaint){
                progresLoading += Time.deltaTime * 25;
                RoundLoading = Mathf.RoundToInt(progresLoading);}

            // While activation is held off, Unity stops the load's progress at 0.9, so this check
            // passes once loading has finished.
            if(AsOP != null && AsOP.progress > 0.8 && RoundLoading > 98){
                buttonTexture.guiTexture.enabled = true;
            }
                if(AsOP != null){      
                
           Rect ProgresBar = new Rect(Screen.width/2-50, Screen.height/2+200, 100, 20);     
           
         GUI.Box(new Rect(Screen.width/2-50, Screen.height/2+200, 1*RoundLoading, 20), " ", GUI.skin.GetStyle("xpEnemy")); 
         GUI.Box(ProgresBar, " ", GUI.skin.GetStyle("bar"));
         
        }}}
}
