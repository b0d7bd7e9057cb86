/*
 * Adds 10 fuel per second to the tank while a Player stays in this trigger, OilZ.oilZaprFull is
 * set and the fuel is below its maximum.
 */
using UnityEngine;

public class L10OilFull : MonoBehaviour
{
	public L10MoveTank OilMax;
	public L10MoveTank OilCur;
	
	public OilDestroy OilZ;
	
	void Start () 
	{

	}
	
	void Update () 
	{

	}
    
    void OnTriggerStay(Collider other)
	{
	    if (other.collider.tag == "Player" & OilZ.oilZaprFull & OilCur.myCurOil < OilMax.myMaxOil)
		{
			OilCur.myCurOil = OilCur.myCurOil + (10 * Time.deltaTime);
		}	
	}
}
