/*
 * Enemy gun that casts a 100-unit ray along gunEnemy every three seconds. Unless that ray hits a
 * Unit-tagged object, it fires a projectile when the target is within 50 units and in front of it.
 */
using UnityEngine;

public class L7EnemyFire : MonoBehaviour {
    
    public Rigidbody unitAmmo;
    public GameObject target;
    public float coolDown;
    public Transform gunEnemy;
    public L7MoveTank PlCurHealth;
    
    public AudioClip soundFireEnemy;
    void Start () {
	coolDown = 3f;
	}
	
	void Update () {
	    coolDown -= Time.deltaTime;
        if(coolDown <= 0f){
           RaycastHit hit;
           Physics.Raycast(gunEnemy.position, gunEnemy.forward, out hit, 100);
			// When the ray hits nothing, distance stays 0 and nothing fires, but the cooldown
			// still resets.
			if (hit.distance > 0){
                  if (hit.collider.tag == "Unit"){
					print("В прицеле Enemy");
				  }
				  else {Attack(); }
              }
        coolDown = 3f;
           } 
	}
	
	void FireEnemy () {
        if(PlCurHealth.myCurHealth > 0){
		Rigidbody unitAmmoSpawn = Instantiate(unitAmmo, transform.position,
			 transform.rotation) as Rigidbody;
			 unitAmmoSpawn.velocity = transform.TransformDirection(Vector3.forward * 100);
			 SoundPlayEnemy();
             
             }
		}
		
	void Attack() {
    	
		float distance = Vector3.Distance(target.transform.position, transform.position);
		
		Vector3 dir = (target.transform.position - transform.position).normalized;
		// A positive dot product means the target lies within 90 degrees of the enemy's forward
		// direction.
		float direction = Vector3.Dot(dir, transform.forward);

		if(distance < 50  && direction > 0){
		FireEnemy();}			
	}
	
	
	void SoundPlayEnemy() {
		AudioSource.PlayClipAtPoint(soundFireEnemy, transform.position);
	}
}
