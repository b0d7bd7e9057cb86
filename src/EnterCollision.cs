using UnityEngine;

public class EnterCollision : MonoBehaviour {
	
	public GameObject shootAmmo;
	public GameObject Babah;
	
	void Start () {
		Babah.SetActive(false);
	}
	
	
	void Update () {
		// Caps the shell's lifetime at 6 seconds if it hits nothing.
		Destroy(gameObject,6);	
	}
	
	void OnCollisionEnter(Collision collision) {
			foreach (ContactPoint contact in collision.contacts) {
				// Reactivated before copying so the spawned explosion starts active, since Start
				// hid the original; one explosion for the impact, however many contacts it has.
				Babah.SetActive(true);
					GameObject boom = Instantiate(Babah, transform.position, transform.rotation) as GameObject;
				Destroy(gameObject,1);
				break;
			}
			Destroy(gameObject);		
	}
}
