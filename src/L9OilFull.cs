/*
 * While the player stays in this trigger and OilZ.oilZaprFull is true, fuel rises by 10 per second
 * until it reaches myMaxOil.
 */
using UnityEngine;

public class L9OilFull : MonoBehaviour {
	
	public L9MoveTank OilMax;//Ссылка на UserThankControl
	public L9MoveTank OilCur;//Ссылка на UserThankControl
	public OilDestroy OilZ;// Ссылка скрипта

	void  Start () 
	{
		
	}
	
	void  Update () 
	{
		
	}
	
	void OnTriggerStay (Collider other)
	{
		if (other.collider.tag == "Player" & OilZ.oilZaprFull)
		{
			if(OilCur.myCurOil<OilMax.myMaxOil)
			{
				OilCur.myCurOil = OilCur.myCurOil + 10*Time.deltaTime;
			}			
		}
	}
}
