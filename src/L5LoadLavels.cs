/*
 * Shows a loading screen. When the saved "Lavel" is 7, Start begins loading scene 14 in the
 * background with activation held, and the saved language shows either the English or the Russian
 * objects.
 */
using UnityEngine;

public class L5LoadLavels : MonoBehaviour {
  public  GUISkin load;
  private AsyncOperation AsOP;
  float progresLoading; 
  int RoundLoading;
  public bool buttonLoad;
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
    if(PlayerPrefs.GetInt("Lavel")==7){
      AsOP = Application.LoadLevelAsync(14);
      AsOP.allowSceneActivation = false;
    }
    if(PlayerPrefs.GetInt("LavelLang")==0){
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
      Rus6.SetActive(false);
    }
    if(PlayerPrefs.GetInt("LavelLang")==1){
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
      Rus6.SetActive(true);
    }   
  }
  void OnMouseUp () {
    // A click finishes the held load only when buttonLoad is set.
    if(buttonLoad){
      AsOP.allowSceneActivation = true;
    }
  }
  void OnGUI(){
    GUI.skin = load;
    // The counter rises by 25 per second on Repaint events only, so it passes 98 after about four
    // seconds and stops near 101.
    if(progresLoading<=100&&Event.current.type==EventType.Repaint){
      progresLoading+=Time.deltaTime*25;
      RoundLoading =  Mathf.RoundToInt(progresLoading);
    }
    // The button appears once the real load passes 0.8 and the counter passes 98. Unity holds
    // progress at 0.9 while activation is disallowed.
    if(AsOP!=null && AsOP.progress>0.8f&RoundLoading>98){
      buttonTexture.guiTexture.enabled=true;
    }
    if(AsOP!=null){
      Rect rect1 = new Rect(Screen.width/2-50, Screen.height/2+200, 100, 20); 
      // The bar width is RoundLoading pixels inside a 100-pixel frame, and it is drawn only when a
      // load was started.
      GUI.Box(new Rect(Screen.width/2-50, Screen.height/2+200,1*RoundLoading, 20), " ", GUI.skin.GetStyle("xpEnemy"));
      GUI.Box(rect1, " ", GUI.skin.GetStyle("bar"));
    }
  }
}
