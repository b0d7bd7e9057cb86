using UnityEngine;

/// <summary>
/// Refuels the player while it stays inside the zone.
/// </summary>
public class L6OilFull : MonoBehaviour {

    public L6MoveTank OilMax;
    public L6MoveTank OilCur;	
    public OilDestroy OilZ;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerStay(Collider other)
    {
		// Adds 10 fuel per second while the zone's flag is true and the tank is below maximum.
		if(other.collider.tag == "Player" & OilZ.oilZaprFull & OilCur.myCurOil < OilMax.myMaxOil)
                {OilCur.myCurOil += 10.0f * Time.deltaTime;} 
	}    
}
