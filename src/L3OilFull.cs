using UnityEngine;

public class L3OilFull : MonoBehaviour {
	public L3MoveTank OilMax;
	public L3MoveTank OilCur;
	public OilDestroy OilZ;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerStay(Collider other){
		// While the player stays inside and the station is full, fuel is added at 10 per second up
		// to the maximum.
		if((other.collider.tag == "Player") && (OilZ.oilZaprFull) && (OilCur.myCurOil < OilMax.myMaxOil)){
			OilCur.myCurOil += 10 * Time.deltaTime;
		}
	}
}
