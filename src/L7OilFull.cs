using UnityEngine;

public class L7OilFull : MonoBehaviour {
public L7MoveTank OilMax;
public L7MoveTank OilCur;
public OilDestroy OilZ;
// Use this for initialization
void Start () {
}

// Update is called once per frame
void Update () {
}

void OnTriggerStay(Collider other)
{
	// Refuels at 10 units per second while the player stays in the zone and its oilZaprFull flag
	// is true.
	// Refilling stops only after passing the maximum, so fuel can overshoot by one frame's amount.
	if (other.collider.tag=="Player" && OilZ.oilZaprFull && OilCur.myCurOil < OilMax.myMaxOil)
	{
	OilCur.myCurOil+=10*Time.deltaTime;
	}
}

}
