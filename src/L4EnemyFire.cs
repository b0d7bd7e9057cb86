/*
 * Controls an enemy tank's fire. Every three seconds it casts a 100-unit ray from gunEnemy. If the
 * ray hits anything not tagged Unit, Attack checks the target's distance and direction. It fires a
 * projectile with a sound only while the player's health is above zero.
 */
using UnityEngine;

public class L4EnemyFire : MonoBehaviour 
{
	public Rigidbody unitAmmo;
	public GameObject target;
	public float coolDown;
	public Transform gunEnemy;
	
	public AudioClip soundFireEnemy;
	
	public L4MoveTank PlCurHealth;
	
	void Start () 
	{
		coolDown = 3;
	}
	
	void Update () 
	{
	coolDown -= Time.deltaTime;
    
     if (coolDown <= 0) // после обнуления перезапускаем атаку
      {
      	RaycastHit hit;
      	
      	if(Physics.Raycast(gunEnemy.position, gunEnemy.forward , out hit, 100.0f))
    		{
    		if(hit.distance > 0) 
    			{
    			if (hit.collider.tag == "Unit") // если коллайдер попал на другой объект
    				{
    				// A Unit in the line of fire only logs a message, and no attack is made this
    				// cycle.
    				print("В прицеле Enemy");
    				}
    				
    			else
    				{
    				Attack();
    				}
    			}
    		}
        // The timer resets whether or not a shot was fired.
        coolDown = 3; 
      }
      
	}
	
	void FireEnemy()
	{
	if (PlCurHealth.myCurHealth > 0)
	 {
	Rigidbody shot = Instantiate(unitAmmo, transform.position, transform.rotation) as Rigidbody;
	// The shot's speed is 100 units per second along this object's forward.
	shot.velocity = transform.TransformDirection (Vector3.forward * 100.0f);
	SoundPlayEnemy();
	}
	}
	
	void Attack()
	{
	  float distanceToTank = Vector3.Distance (target.transform.position, transform.position);
	  
	  Vector3 dir = (target.transform.position - transform.position).normalized;
	  // The dot product of the unit direction with forward is positive only when the target is
	  // less than 90 degrees off the front.
	  float direction = Vector3.Dot (dir, transform.forward);
	  
      if (distanceToTank < 50 && direction > 0) 
		    {

			FireEnemy();
			}
		
	}
	
	 void SoundPlayEnemy()
	{
	AudioSource.PlayClipAtPoint(soundFireEnemy, transform.position);
	}
}
