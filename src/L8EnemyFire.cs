/*
 * Lets an enemy fire every 3 seconds when its gun ray hits something and the player is within 50
 * units ahead.
 */
using UnityEngine;

public class L8EnemyFire : MonoBehaviour {
public Rigidbody unitAmmo;
public GameObject target;
public float coolDown;
public Transform gunEnemy;
public AudioClip soundFireEnemy;
public L8MoveTank PlCurHealth;

// Use this for initialization
void Start () {
coolDown=3;
}

// Update is called once per frame
void Update () {

coolDown-=Time.deltaTime;
	if (coolDown<=0)	
	{
	RaycastHit hit;
	Physics.Raycast (gunEnemy.position, gunEnemy.forward, out hit, 100);
		// Zero distance means the ray hit nothing, so no shot this cycle.
		if (hit.distance>0){
			if (hit.collider.tag=="Unit"){
			// A unit in the line of fire only prints a message; the enemy does not attack.
			print("В прицеле Enemy");
			}
			else
			{
			Attack();
			}
		}
	// The cooldown resets whether or not it fired.
	coolDown=3;
	}
}

void FireEnemy()
{
	if(PlCurHealth.myCurHealth>0)
	{
	// The shot starts at this object's position, not gunEnemy's.
	Rigidbody ammInstance=Instantiate(unitAmmo,transform.position,transform.rotation) as Rigidbody;
	ammInstance.velocity= transform.TransformDirection(Vector3.forward*100);
	SoundPlayEnemy();
	}
}

void Attack() {
 float distance = Vector3.Distance(target.transform.position, transform.position);
 Vector3 dirToTarget = (target.transform.position - transform.position).normalized;
 // A positive dot product means the target lies within 90 degrees of this enemy's facing.
 float dot = Vector3.Dot(dirToTarget, transform.forward);
 if (distance < 50 && dot > 0){ // we are only attacking if the target is infront of us
 FireEnemy();
 }
}

void SoundPlayEnemy()
{
AudioSource.PlayClipAtPoint(soundFireEnemy,transform.position);
}

}
