/*
 * Moves the body paired with L9KatyshaFire toward the nearest "Unit"-tagged object while it is
 * between 5 and 200 units away, takes damage from "Amm"-tagged trigger hits, and draws a health
 * bar over itself. L9KatyshaFire reads PushkaCurHealth to decide whether to fire. It holds no Core
 * reference, so its death plays a sound, untags it and freezes it without touching any score.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class L9KatyshaSkin : MonoBehaviour {
    
    public GameObject[] targets;
    public GameObject curTarget;
    public int moveSpeed = 3;
    private Transform myTransform;
    public float attackMaximumDistance = 200;
    public float attackMinimumDistance = 5;
    public float PushkaMaxHealth;
    public float PushkaCurHealth;
    private float PushkaHealthBarLen;
    public GUISkin PushkaSkin;
    public float PushkaAmmDamag;
    public GameObject PushkaExplFire;
    public int Pushkawidth;
    public int Pushkaheight;
    public GameObject PushkaMiniMap;
    public AudioClip PushkaSoundDestroy;
    public float rotationSpeed = 1.5f;
    private bool canFire = true;
    public RaycastHit Hit;

    void Awake() {
        myTransform = transform;
    }
    
    void Start() {
        PushkaExplFire.SetActive(false);
    }

    void Update() {
        
        // Health fraction for OnGUI; e.g. 30 of 120 gives 0.25, a 15-pixel fill of the 60-pixel
        // bar.
        PushkaHealthBarLen = PushkaCurHealth / PushkaMaxHealth;
        if(curTarget != null) {
            float distanceToCurrentTarget = Vector3.Distance(myTransform.position, curTarget.transform.position);
            // The range test uses the distance to the target held before this re-selection.
            curTarget = SortTargets();
            if(curTarget != null && attackMinimumDistance < distanceToCurrentTarget && distanceToCurrentTarget < attackMaximumDistance) {
                myTransform.rotation = Quaternion.Slerp(myTransform.rotation, 
                              Quaternion.LookRotation(curTarget.transform.position - myTransform.position),
                              rotationSpeed * Time.deltaTime);
                myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
                // Selecting again after moving lets a nearer "Unit" object take over next frame;
                // out of range, the held target is kept and the body stays put.
                curTarget = SortTargets();
            }
        }   else {
            curTarget = SortTargets();
        }
    }
    
    void OnTriggerEnter(Collider other) {
        
        if(other.collider.tag == "Amm" && PushkaCurHealth > 0) {
            PushkaCurHealth = PushkaCurHealth - PushkaAmmDamag;

            if(PushkaCurHealth <= 0) {
                // Untagging drops the wreck from tag searches; the health check above ignores
                // further hits.
                tag="Untagged";
                canFire = false;
                PushkaCurHealth = 0;
                SoundDestroyEnemy();
               
                // The explosion, the one-second minimap removal and the freeze happen only if
                // PushkaExplFire is assigned.
                if(PushkaExplFire) {
                    
                    PushkaExplFire.SetActive(true);
                    Destroy(PushkaMiniMap, 1);
                    moveSpeed = 0;
                    rotationSpeed = 0;
                }
                
            }
        }
    }
    
     
    
     public GameObject SortTargets() {
      
         float distance = 0;
         GameObject curTar = null;

         List<GameObject> list = GameObject.FindGameObjectsWithTag("Unit").ToList<GameObject>();
        
         foreach(GameObject eachTarget in list) {
            // Zero means none found yet, so the first target is always taken and later only
            // strictly nearer ones; an empty search returns null.
            if(Vector3.Distance(eachTarget.transform.position, myTransform.position) < distance || distance == 0) {
                distance = Vector3.Distance(eachTarget.transform.position, myTransform.position);
                curTar = eachTarget;
            }
         }
         return curTar;
    }
        
    void SoundDestroyEnemy() {
        AudioSource.PlayClipAtPoint(PushkaSoundDestroy, transform.position);
    }

    void OnGUI() {
        GUI.skin = PushkaSkin;
        Vector3 PushkaScreenPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Vector3 localPos = Camera.main.transform.InverseTransformPoint(transform.position);
        // Drawn only when the body is in front of the main camera; GUI y runs top-down, hence
        // Screen.height minus the screen y.
        if(localPos.z > 0)  {
            Rect totalHPPushka = new Rect(PushkaScreenPos.x - Pushkawidth, Screen.height - PushkaScreenPos.y - Pushkaheight, 60, 15);
            GUI.Box(new Rect(PushkaScreenPos.x - Pushkawidth, Screen.height - PushkaScreenPos.y - Pushkaheight, 60 * PushkaHealthBarLen, 15), " ", GUI.skin.GetStyle("xpEnemy"));
            GUI.Box(totalHPPushka,  " ", GUI.skin.GetStyle("bar"));
            GUI.Label(new Rect(PushkaScreenPos.x - Pushkawidth + 20, Screen.height - PushkaScreenPos.y - Pushkaheight - 20, 60, 40), " " + PushkaCurHealth);
        }
    }
}
