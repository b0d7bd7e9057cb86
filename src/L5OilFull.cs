/*
 * Adds 10 oil per second to the tank while a "Player" collider stays inside and OilZ.oilZaprFull
 * is set, stopping once the maximum is reached.
 */
using UnityEngine;

public class L5OilFull : MonoBehaviour {
  public L5MoveTank OilMax;
  public L5MoveTank OilCur;
  public OilDestroy OilZ;

  void Start () {
  }

  void Update () {
  }
  void OnTriggerStay (Collider other) {  
    if(other.collider.tag=="Player" & OilZ.oilZaprFull){    
      if(OilCur.myCurOil<OilMax.myMaxOil){
        OilCur.myCurOil += 10f*Time.deltaTime;
      }
    }
  }
}
