/*
 * Drives an enemy gun unit. It turns toward and moves at the nearest object tagged Player, and
 * fires a projectile at it on a fixed reload cycle while it is in range. It takes damage from
 * triggers tagged Amm. Update picks the target again each frame through SortTargets and runs the
 * countdown that calls FireEnemy. At zero health, OnTriggerEnter stops firing, adds to the shared
 * Core.Scoring count and may save progress and load another scene, while OnGUI draws a health bar
 * from the fraction Update computes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class L10EnemySkin : MonoBehaviour {
/// <summary>
/// Seconds between shots; reloadTimer starts at this value and is reset to it after each shot.
/// </summary>
public const float reloadCooldown = 2.5f;

public GameObject[] targets;
public GameObject curTarget;
private Transform myTransform;
public int moveSpeed = 3;
public float attackMaximumDistance = 150f;
public float attackMinimumDistance = 1f;
public float reloadTimer = reloadCooldown;
public float rotationSpeed = 1.5f;

public float  PushkaMaxHealth;//здоровье
public float PushkaCurHealth;//щума здоровья
private float PushkaHealthBarLen;//indicator size of healht objects
public GUISkin PushkaSkin;//skin GUi
public float PushkaAmmDamag;//damage from ammo
public GameObject  PushkaExplFire;//explosion prefab
public int Pushkawidth;//Height, width indicator
public int Pushkaheight;//Height, width indicator
public GameObject PushkaMiniMap;//miniMap image
public L10MoveTank Core;
public int CoreLavel = 12;
public AudioClip PushkaSoundFireEnemy;
public AudioClip PushkaSoundDestroy;
public Rigidbody PushkaAmmo;
public Transform PushkagunEnemy;
private bool canFire = true;
public RaycastHit Hit;
 
void Awake() {
myTransform = transform;
}

 
void Start() {
	PushkaExplFire.SetActive(false);
	}

 
void Update() {
//indicator updatig
PushkaHealthBarLen = (PushkaCurHealth / PushkaMaxHealth);
		if(curTarget != null) {
		float distance = Vector3.Distance(myTransform.position, curTarget.transform.position);
		// The distance checked below is measured to the target held before this call; the nearest
		// Player is then chosen again, so the unit switches as soon as another gets closer.
		curTarget = SortTargets();
		
		if(curTarget != null && attackMinimumDistance < distance && distance < attackMaximumDistance) {		
//движение к цели
myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(curTarget.transform.position - myTransform.position), rotationSpeed * Time.deltaTime);
myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
		
		// Counts down, clamps to exactly zero and fires in the frame it crosses zero, since the
		// equality test needs an exact zero; e.g. at 0.02 s per frame a 2.5 s cooldown fires on
		// about the 125th frame in range.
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

// процедура взаимодействия с игроком
void OnTriggerEnter(Collider other) {		
				// Hits count only while health is above zero, so a destroyed unit is not damaged
				// or scored again.
				if(other.collider.tag == "Amm" && PushkaCurHealth > 0) {
				PushkaCurHealth = PushkaCurHealth - PushkaAmmDamag;
					if(PushkaCurHealth <= 0) {
					// Clearing the tag hides the unit from tag-based searches, and canFire stops
					// FireEnemy from shooting.
					tag = "Untagged";
					canFire= false;
					PushkaCurHealth = 0;
					SoundDestroyEnemy();
					CoreDesrtoyEnemy();
					if(PushkaExplFire) {
					
			// When the kill count equals CoreLavel, the saved NextLavel value is raised to it if
			// lower, then scene index 3 is loaded.
			if(Core.Scoring == CoreLavel) {
			if(PlayerPrefs.GetInt("NextLavel") < CoreLavel) {
			PlayerPrefs.SetInt("NextLavel", CoreLavel);
			}
			
			Application.LoadLevel(3);
			}
			
					PushkaExplFire.SetActive(true);
					Destroy(PushkaMiniMap, 1);
					moveSpeed = 0;
					rotationSpeed = 0;
					}
					}
				}
		}
//стрельба
void FireEnemy() {
if(canFire) {
	if(curTarget.tag == "Player") {
	SoundFireEnemy();
	// The projectile spawns at the gun transform, but its velocity of 150 units per second points
	// along this unit's own forward axis.
	Rigidbody PushkaAmmgr = Instantiate(PushkaAmmo, PushkagunEnemy.position, PushkagunEnemy.rotation) as Rigidbody;
	PushkaAmmgr.velocity = transform.TransformDirection(Vector3.forward*150f);}
	else {
	
	curTarget = SortTargets();
	}
	}
}
//сортировка целей
public GameObject SortTargets() {
        float distance  = 0f;
        GameObject target = null ;

        List<GameObject> possibleTargets = GameObject.FindGameObjectsWithTag("Player").ToList();

        foreach(GameObject go in possibleTargets) {
 // A distance of 0 means nothing is chosen yet, so the first candidate is always taken; null is
 // returned when no object carries the tag.
 if(Vector3.Distance(go.transform.position, myTransform.position) < distance || distance == 0f) {
            distance = Vector3.Distance(go.transform.position, myTransform.position);
            target = go;
            }
            }
        return target ;
    }
//звук выстрела
void  SoundFireEnemy() {
AudioSource.PlayClipAtPoint(PushkaSoundFireEnemy, transform.position);
}
//звук уничтожения
void  SoundDestroyEnemy() {
			AudioSource.PlayClipAtPoint(PushkaSoundDestroy, transform.position);
}
//уничтожение
    void CoreDesrtoyEnemy() {
		++Core.Scoring;
    }
//Отрисовка индикатора здоровья
void OnGUI() { 
GUI.skin = PushkaSkin;
        Vector3 pos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Vector3 localPos = Camera.main.transform.InverseTransformPoint(transform.position);
        // Drawn only while the unit is in front of the camera.
        if(localPos.z > 0) {
Rect position = new Rect(pos.x-Pushkawidth, Screen.height - pos.y-Pushkaheight, 60, 15);
// The filled part is 60 pixels times the health fraction, e.g. 30 of 100 health gives 18 pixels; y
// is flipped because screen points count from the bottom and GUI rects from the top.
GUI.Box (new Rect (pos.x-Pushkawidth, Screen.height - pos.y-Pushkaheight, 60 * PushkaHealthBarLen, 15), " ", GUI.skin.GetStyle("xpEnemy"));
GUI.Box (position, " ", GUI.skin.GetStyle("bar"));
GUI.Label(new Rect (pos.x-Pushkawidth+20, Screen.height - pos.y - Pushkaheight-20, 60, 40), " " + PushkaCurHealth);
}
}
}
