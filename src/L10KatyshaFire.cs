/*
 * Fires a projectile at the nearest object tagged Unit on a reload cycle, with launch speed scaled
 * to the target distance. Update selects the target through SortTargets, recomputes attackForce
 * and runs the countdown that calls FireEnemy. FireEnemy fires only while the linked
 * L10KatyshaSkin reports health above zero.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


public class L10KatyshaFire : MonoBehaviour {
public const float reloadCooldown = 8.5f;

public GameObject[] targets;
public GameObject curTarget;
private Transform myTransform;
public float attackMaximumDistance = 250f;
public float attackMinimumDistance = 10f;
public float reloadTimer = 9.5f;
public float attackForce;
public float attackAmmo = 10f;

public L10MoveTank Core;
public AudioClip PushkaSoundFireEnemy;
public Rigidbody PushkaAmmo;
public Transform PushkagunEnemy;
public RaycastHit Hit;
public L10KatyshaSkin cFire;
 
void Awake() {
myTransform = transform;
}
 
void Update() {
		if(curTarget != null) {
		float distance = Vector3.Distance(myTransform.position, curTarget.transform.position);
		// e.g. at distance 100 with attackAmmo 10 the numerator is the square root of 1000, about
		// 31.6, before the fixed sine divisor.
		attackForce = Mathf.Sqrt(distance * attackAmmo) / Mathf.Sin(556f/2);    
		curTarget = SortTargets();
		
		if(curTarget != null && attackMinimumDistance < distance && distance < attackMaximumDistance) {		
		// The timer runs only while the target is inside the 10 to 250 band; it clamps to zero so
		// the equality test fires on the crossing frame.
		if(reloadTimer > 0)	    reloadTimer -= Time.deltaTime;
        if(reloadTimer < 0) 	reloadTimer = 0;
        if(reloadTimer == 0) 	{
			FireEnemy();
        	reloadTimer = reloadCooldown;		
        }
		}
		}
		else {
		curTarget = SortTargets();
		}
}
void FireEnemy() {
	if(cFire.PushkaCurHealth > 0) {
	// Only objects still tagged Unit are shot; otherwise a new nearest target is chosen and this
	// cycle's shot is skipped.
	if(curTarget.tag == "Unit") {
	SoundFireEnemy();
	Rigidbody PushkaAmmgr = Instantiate(PushkaAmmo, PushkagunEnemy.position, PushkagunEnemy.rotation) as Rigidbody;
	PushkaAmmgr.velocity = transform.TransformDirection(Vector3.forward*attackForce);}
	else {
	
	curTarget = SortTargets();
	}
	}
}
//сортировка целей
public GameObject SortTargets() {
        float distance  = 0f;
        GameObject target = null ;
        List<GameObject> possibleTargets = GameObject.FindGameObjectsWithTag("Unit").ToList();

        foreach(GameObject go in possibleTargets) {
 // A distance of 0 means nothing is chosen yet, so the first candidate is always taken; null comes
 // back when nothing is tagged Unit.
 if(Vector3.Distance(go.transform.position, myTransform.position) < distance || distance == 0f) {
            distance = Vector3.Distance(go.transform.position, myTransform.position);
            target = go;
            }
            }
        return target ;
    }

void  SoundFireEnemy() {
AudioSource.PlayClipAtPoint(PushkaSoundFireEnemy, transform.position);
}
    void CoreDesrtoyEnemy() {
		++Core.Scoring;
    }
}
