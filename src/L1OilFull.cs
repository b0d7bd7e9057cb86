using UnityEngine;

public class L1OilFull : MonoBehaviour {
	
	public L1MoveTank OilMax;//Ссылка на UserThankControl
	public L1MoveTank OilCur;//Ссылка на UserThankControl
	public OilDestroy OilZ;// Ссылка на скрипт

	void  Start () 
	{
		
	}
	
	void  Update () 
	{
		
	}
	
	void OnTriggerStay (Collider other)
	{
		// Refills only while the canister's oilZaprFull flag is set and the player is inside.
		if (other.collider.tag == "Player" & OilZ.oilZaprFull)// Если тег Игрока и ТГ канистры == активность
		{
			if(OilCur.myCurOil<OilMax.myMaxOil)
			{
				// 10 units per second; may pass max by one frame's step.
				OilCur.myCurOil = OilCur.myCurOil + 10*Time.deltaTime;//Накопление
			}			
		}
	}
}
