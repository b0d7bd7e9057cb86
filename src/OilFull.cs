/*
 * Adds 10 oil per second to myCurOil while a Player-tagged collider stays here, OilZ is still full
 * and myCurOil is below myMaxOil.
 */
using UnityEngine;

public class OilFull : MonoBehaviour {
	public L1MoveTank OilMax;
	public L1MoveTank OilCur;
	public OilDestroy OilZ;
	void Start () {

	}

	void Update () {
	
	}
	void OnTriggerStay(Collider other){

		if (other.collider.tag=="Player" & OilZ.oilZaprFull && OilCur.myCurOil < OilMax.myMaxOil ) {
				OilCur.myCurOil+= 10 * Time.deltaTime;
			}
	}

}
