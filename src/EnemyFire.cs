/*
 * Every three seconds, casts a ray up to 100 units from the gun; if it hits something not tagged
 * Unit, fires a projectile, with sound, at a target within 50 units ahead.
 */
using UnityEngine;

public class EnemyFire : MonoBehaviour {
	public Rigidbody unitAmmo;	
	public GameObject target;
	public float coolDown;
	
	public Transform gunEnemy;
	
	public AudioClip soundFireEnemy;
	
	void Start(){
		coolDown = 3;
	}
	
    void Update() {
        coolDown -= Time.deltaTime; 
		if(coolDown <= 0){
				RaycastHit hit;
				Physics.Raycast (gunEnemy.position, gunEnemy.forward, out hit, 100f);			
				// A ray that hits nothing leaves distance at 0, so nothing fires then.
				if(hit.distance > 0){           			
    			if(hit.collider.tag == "Unit"){
					print("В прицеле Enemy");
				} else {
					Attack();
				}
				}
			coolDown = 3;
		}
	}
    void FireEnemy(){  
		Rigidbody fireUnitAmmo = Instantiate(unitAmmo, transform.position, transform.rotation) as Rigidbody;
        // Launch speed is 100 units per second along this object's forward, not the gun's.
        fireUnitAmmo.velocity = transform.TransformDirection(Vector3.forward * 100);
		SoundPlayEnemy();
    }
	
//-------------------------------Атака Enemy--------------------------------
    void Attack(){
        float distance = Vector3.Distance(target.transform.position, transform.position);
 
        Vector3 dir = (target.transform.position - transform.position).normalized;
        // Positive only when the target lies ahead; for example, a target directly behind gives
        // -1.
        float direction = Vector3.Dot(dir, transform.forward);
 
        if (distance < 50 && direction > 0){
            FireEnemy();
        }	
    }
	
	void SoundPlayEnemy() {
		AudioSource.PlayClipAtPoint(soundFireEnemy, transform.position);
	}
}
