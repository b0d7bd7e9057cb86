/*
 * Fires a shell at the nearest object tagged Player on a reload cycle, with launch speed scaled to
 * the target distance. Update picks the target through SortTargets, recomputes attackForce and
 * counts down the timer that calls FireEnemy. FireEnemy shoots only while the linked
 * L10GaubicaSkin still has health, so shooting and the body's health stay in separate components.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


public class L10GaubicaFire : MonoBehaviour {
public const float reloadCooldown = 8.5f;

public GameObject[] targets;
public GameObject curTarget;
private Transform myTransform;
public float attackMaximumDistance = 250f;
public float attackMinimumDistance = 10f;
/// <summary>
/// The first shot waits 9.5 seconds; every later shot waits reloadCooldown.
/// </summary>
public float reloadTimer = 9.5f;
public float attackForce;
public float attackAmmo = 11f;

public L10MoveTank Core;
public AudioClip PushkaSoundFireEnemy;
public Rigidbody PushkaAmmo;
public Transform PushkagunEnemy;
public RaycastHit Hit;
public L10GaubicaSkin cFire;
 
void Awake() {
myTransform = transform;
}
 
void Update() {
		if(curTarget != null) {
		float distance = Vector3.Distance(myTransform.position, curTarget.transform.position);
		// Speed grows with the square root of distance times attackAmmo, divided by a fixed sine
		// term; doubling the distance raises it by a factor of about 1.41.
		attackForce = Mathf.Sqrt(distance * attackAmmo) / Mathf.Sin(556f/2);    
		curTarget = SortTargets();
		
		if(curTarget != null && attackMinimumDistance < distance && distance < attackMaximumDistance) {		
		if(reloadTimer > 0)	    reloadTimer -= Time.deltaTime;
        if(reloadTimer < 0) 	reloadTimer = 0;
        // Clamping to zero lets the equality test fire on the frame the timer crosses zero.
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
	// Firing stops once the linked body's health has dropped to zero.
	if(cFire.PushkaCurHealth > 0) {
	// A target no longer tagged Player is replaced and this cycle's shot is skipped.
	if(curTarget.tag == "Player") {
	SoundFireEnemy();
	Rigidbody PushkaAmmgr = Instantiate(PushkaAmmo, PushkagunEnemy.position, PushkagunEnemy.rotation) as Rigidbody;
	PushkaAmmgr.velocity = transform.TransformDirection(Vector3.forward*attackForce);}
	else {
	
	curTarget = SortTargets();
	}
	}
}
////сортировка по расстоянию
public GameObject SortTargets() {
        float distance  = 0f;
        GameObject target = null ;
        List<GameObject> possibleTargets = GameObject.FindGameObjectsWithTag("Player").ToList();

        foreach(GameObject go in possibleTargets) {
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
