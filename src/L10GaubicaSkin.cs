/*
 * Handles the body of the howitzer unit. It turns toward and drives at the nearest object tagged
 * Player while that object lies between the minimum and maximum distance, takes damage from
 * triggers tagged Amm and draws its health bar. It does no shooting itself; L10GaubicaFire reads
 * PushkaCurHealth from here to decide whether to fire. On reaching zero health it stops moving,
 * adds to Core.Scoring and, at the CoreLavel count, saves progress and loads scene index 3.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class L10GaubicaSkin : MonoBehaviour {

public GameObject[] targets;
public GameObject curTarget;
private Transform myTransform;
public int moveSpeed = 3;
public float attackMaximumDistance = 250f;
public float attackMinimumDistance = 5f;
public float rotationSpeed = 1.5f;

public float  PushkaMaxHealth;//здоровье
public float PushkaCurHealth;//щума здоровья
private float PushkaHealthBarLen;//indicator size of healht objects
public GUISkin PushkaSkin;//skin GUi
public float PushkaAmmDamag;//damage from ammo
public GameObject  PushkaExplFire;//explosion prefab
public int Pushkawidth;//Height, width indicator
public int Pushkaheight;//Height, width indicator
public GameObject PushkaMiniMap;//miniMap Mini
public L10MoveTank Core;
public int CoreLavel = 12;
public AudioClip PushkaSoundDestroy;
private bool canFire = true;
public RaycastHit Hit;
 
void Awake() {
myTransform = transform;
}

 
void Start() {
	PushkaExplFire.SetActive(false);
	}

 
void Update() {
//обновление здоровья
PushkaHealthBarLen = (PushkaCurHealth / PushkaMaxHealth);
		if(curTarget != null) {
		float distance = Vector3.Distance(myTransform.position, curTarget.transform.position);
		
		// Outside this distance band the unit stays put and keeps its current target, since a new
		// target is chosen only while moving.
		if(attackMinimumDistance < distance && distance < attackMaximumDistance) {		
//движение до дистанции поражения
myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(curTarget.transform.position - myTransform.position), rotationSpeed * Time.deltaTime);
myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
curTarget = SortTargets();
		}
		}
		else {
		curTarget = SortTargets();
		}
}
//Процедура взаимодействия с игроком
void OnTriggerEnter(Collider other) {		
				// Damage applies only while health is positive, so each unit is scored once.
				if(other.collider.tag == "Amm" && PushkaCurHealth > 0) {
				PushkaCurHealth = PushkaCurHealth - PushkaAmmDamag;
					if(PushkaCurHealth <= 0) {
					tag = "Untagged";
					canFire= false;
					// Clamped to zero so the bar and label never show negative health and
					// L10GaubicaFire sees exactly zero.
					PushkaCurHealth = 0;
					SoundDestroyEnemy();
					CoreDesrtoyEnemy();
					if(PushkaExplFire) {				
			// NextLavel is written only when it would rise; the explosion block below still runs
			// in this same call after the load is requested.
			if(Core.Scoring == CoreLavel) {
			if(PlayerPrefs.GetInt("NextLavel") < CoreLavel) {
			PlayerPrefs.SetInt("NextLavel", CoreLavel);
			}		
			Application.LoadLevel(3);
			}		
					}
					if(PushkaExplFire) {
					PushkaExplFire.SetActive(true);
					// The minimap icon is removed after one second, and zeroing both speeds
					// freezes the wreck in place.
					Destroy(PushkaMiniMap, 1);
					moveSpeed = 0;
					rotationSpeed = 0;
					}
					}
				}
		}
//Сортировка целей
public GameObject SortTargets() {
        float distance  = 0f;
        GameObject target = null ;
        List<GameObject> possibleTargets = GameObject.FindGameObjectsWithTag("Player").ToList();

        foreach(GameObject go in possibleTargets) {
 // A distance of 0 means nothing is chosen yet, so the first candidate is always taken; null comes
 // back when no object is tagged Player.
 if(Vector3.Distance(go.transform.position, myTransform.position) < distance || distance == 0f) {
            distance = Vector3.Distance(go.transform.position, myTransform.position);
            target = go;
            }
            }
        return target ;
    }
//звук
void  SoundDestroyEnemy() {
			AudioSource.PlayClipAtPoint(PushkaSoundDestroy, transform.position);
}

//уничтрожено
    void CoreDesrtoyEnemy() {
		++Core.Scoring;
    }
//Индикатор здоровья
void OnGUI() { 
GUI.skin = PushkaSkin;
        Vector3 pos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Vector3 localPos = Camera.main.transform.InverseTransformPoint(transform.position);
        if(localPos.z > 0) {
Rect position = new Rect(pos.x-Pushkawidth, Screen.height - pos.y-Pushkaheight, 60, 15);
// Bar width is 60 pixels times the health fraction, e.g. 50 of 200 health gives 15 pixels, over a
// full-width frame.
GUI.Box (new Rect (pos.x-Pushkawidth, Screen.height - pos.y-Pushkaheight, 60 * PushkaHealthBarLen, 15), " ", GUI.skin.GetStyle("xpEnemy"));
GUI.Box (position, " ", GUI.skin.GetStyle("bar"));
GUI.Label(new Rect (pos.x-Pushkawidth+20, Screen.height - pos.y - Pushkaheight-20, 60, 40), " " + PushkaCurHealth);
}
}
}
