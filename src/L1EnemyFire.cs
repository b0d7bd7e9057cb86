/*
 * Every three seconds, the enemy casts a 100-unit ray from gunEnemy. If the ray hits anything not
 * tagged "Unit", Attack checks that the target is closer than 50 and in front. FireEnemy then
 * launches a projectile at speed 100 and plays the launch sound, but only while the player's
 * health is above zero.
 */
using UnityEngine;

public class L1EnemyFire : MonoBehaviour {
	
	
	public Rigidbody unitAmmo;  //Ссылка
	
	public GameObject target;  //Ссылка
	
	public float coolDown; //Задержка
	public Transform gunEnemy; // Точка пущи
	public AudioClip soundFireEnemy; // Звук пуска ракеты
	
	public L1MoveTank PlCurHealth;//Ссылка на UserThankControl
	
	
	void  Start () 
	{		
		coolDown = 3;
	}
	
	void  Update () 
	{
		coolDown = coolDown - Time.deltaTime;
		
		if(coolDown <= 0)
		{
			RaycastHit hit;
			Physics.Raycast(gunEnemy.position, gunEnemy.forward, out hit, 100);
			
			// The Raycast return value is ignored, so a zero distance stands for no hit.
			if(hit.distance>0)
			{
				if(hit.collider.tag == "Unit")
				{
					print("В прицеле Enemy");
				}
				else
				{
					Attack ();
				}
				
			}
			
			coolDown = 3;
		}
	}
	
	void  FireEnemy () 
	{
		if(PlCurHealth.myCurHealth>0)
		{
			//Ициализация трансформации ракет
			Rigidbody unitAmmoInst;
			unitAmmoInst = Instantiate(unitAmmo, transform.position, transform.rotation) as Rigidbody;
			unitAmmoInst.velocity = transform.TransformDirection(Vector3.forward * 100);

			SoundPlayEnemy();
		}
									  
	}
	
	void Attack () 
	{
		
		float distanceTarget = Vector3.Distance(target.transform.position, transform.position);
		
		Vector3 dir = (target.transform.position - transform.position).normalized;
		
		// The dot product is positive only when the target lies within 90 degrees of forward:
		// straight ahead gives 1, straight behind gives -1.
		float direction = Vector3.Dot (dir, transform.forward);
		
		if(distanceTarget < 50 && direction>0)
		{
			FireEnemy();
		}
			
	}
	
	void SoundPlayEnemy ()
	{
		AudioSource.PlayClipAtPoint(soundFireEnemy, transform.position);
	}
}
