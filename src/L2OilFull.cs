using UnityEngine;

/// <summary>
/// Refuelling adds 10 fuel per second while the player stays in the trigger, only when the depot
/// flag oilZaprFull is true, and it can slightly exceed the maximum on the last frame.
/// </summary>
public class L2OilFull : MonoBehaviour {
	
	//Обьект максимального заправщика оила
	public L2MoveTank OilMax;

	//Обьект текущего притока оила
	public L2MoveTank OilCur;

	//Обьект класса OilDestroy
	public OilDestroy OilZ;


	void Start () {

	}

	void Update () {

	}

	void OnTriggerStay(Collider other){

		//Если тэг триггера oilFull будет равно Player и проверки эквивалента Player включен ли он работающий или нет
		if(other.collider.tag == "Player" && OilZ.oilZaprFull){

			//Если текущий оил будет меньше чем максимальный оил
			if(OilCur.myCurOil < OilMax.myMaxOil) {

				//С течением времени притекает оил
				OilCur.myCurOil += 10*Time.deltaTime;
			}
		}
	}
}
