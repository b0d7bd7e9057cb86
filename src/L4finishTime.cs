/*
 * Runs a flag-capture countdown while the player stays in the trigger and shows the rounded
 * seconds. Leaving hides the text and resets the countdown to 60.
 */
using UnityEngine;

public class L4finishTime : MonoBehaviour {
  public GUIText guiTime;
  public float Dtime = 60;
  public int CoreLavelTime = 6;

  void Start () {
    guiTime.guiText.enabled = false;
  }
  
  
  
  void OnTriggerStay (Collider other) {
    if(other.CompareTag("Player")){
      if(Dtime<=60){
        guiTime.guiText.enabled = true;
        guiTime.text = "Захват флага: "+Mathf.Round(Dtime);
        Dtime-= 1 * Time.deltaTime;
      }
      if(Dtime<=0){
        Dtime = 0;
        // The saved "NextLavel" is only ever raised to CoreLavelTime, never lowered, before scene
        // 3 loads.
        if(PlayerPrefs.GetInt("NextLavel")<CoreLavelTime){
          PlayerPrefs.SetInt("NextLavel",CoreLavelTime);
        }
        Application.LoadLevel(3);
      }
    }
  }
  void OnTriggerExit (Collider other) {
    if(other.CompareTag("Player")){
      guiTime.guiText.enabled=false;
      Dtime = 60;
    }
  }
}
