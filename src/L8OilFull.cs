/*
 * Refuels the tank 10 units per second while a Player-tagged collider stays inside and
 * OilZ.oilZaprFull is set.
 */
using UnityEngine;

public class L8OilFull : MonoBehaviour {

	public L8MoveTank OilMax;
	public L8MoveTank OilCur;
	public OilDestroy OilZ;

	void Start () {
	
	}

	void Update () {

	}

	void OnTriggerStay (Collider other) {
		if(other.collider.tag=="Player" && OilZ.oilZaprFull){
			if(OilCur.myCurOil<OilMax.myMaxOil){
				OilCur.myCurOil=OilCur.myCurOil+(10*(Time.deltaTime));
			}
		}
	}

}
