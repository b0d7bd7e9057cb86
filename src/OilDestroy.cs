/*
 * Switches an oil object into its destroyed state in three cases: a collider tagged Amm enters its
 * trigger, or a collider tagged Player or Unit stays in it. In each case the clip plays once,
 * oilZaprFull is cleared and both effect objects are shown.
 */
using UnityEngine;

public class OilDestroy : MonoBehaviour {
	public GameObject oilBabah;
	public GameObject oilFire;
	public bool oilZaprFull;
	public AudioClip OilDestr;
	public bool sounDesrt =true;
	void Start () {
		// Start sets the flag to true and hides both effects, whatever the inspector held.
		oilZaprFull= true;
		oilBabah.SetActive(false);
		oilFire.SetActive(false);
	}

	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		if (other.collider.tag=="Amm") {
			if (sounDesrt){AudioSource.PlayClipAtPoint(OilDestr,transform.position);
				sounDesrt=false;}
				oilZaprFull= false;
				oilBabah.SetActive(true);
				oilFire.SetActive(true);
			
		}
	}

	void OnTriggerStay(Collider other){
		if (other.collider.tag=="Player") {
			if (sounDesrt){AudioSource.PlayClipAtPoint(OilDestr,transform.position);
				sounDesrt=false;}
				oilZaprFull= false;
				oilBabah.SetActive(true);
				oilFire.SetActive(true);
			
		}
		
		if (other.collider.tag=="Unit") {
			if (sounDesrt){AudioSource.PlayClipAtPoint(OilDestr,transform.position);
				sounDesrt=false;}
				oilZaprFull= false;
				oilBabah.SetActive(true);
				oilFire.SetActive(true);
			
		}
	}
}
