/*
 * Picks the nearest "Unit"-tagged object and derives a launch speed from its distance. While that
 * distance lies between 10 and 250 it counts down a reload timer, fires when it reaches zero and
 * rearms for 8.5 seconds. It stops firing once the linked L9KatyshaSkin has no health left.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class L9KatyshaFire : MonoBehaviour {

    public GameObject[] targets;
    public GameObject curTarget;
    public float attackMaximumDistance = 250;
    public float attackMinimumDistance = 10;
    /// <summary>
    /// The first volley waits 9.5 seconds of in-range time.
    /// </summary>
    public float reloadTimer = 9.5f;
    private Transform myTransform;
    public L9MoveTank Core;
    public const float reloadCooldown = 8.5f;
    public AudioClip PushkaSoundFireEnemy;
    public Rigidbody PushkaAmmo;
    public float attackForce;
    public float attackAmmo = 10;
    public Transform PushkagunEnemy;
    public RaycastHit Hit;
    public L9KatyshaSkin cFire;
    
    
   
    void Awake() {
        myTransform = transform;
    }
    
    void Update() {
        if(curTarget != null) {
            float distanceToCurrentTarget = Vector3.Distance(myTransform.position, curTarget.transform.position);
            // Uses the distance to the target held before SortTargets replaces it; e.g. 90 units
            // with attackAmmo 10 gives sqrt(900) = 30 before division by the fixed Mathf.Sin(278)
            // value.
            attackForce = Mathf.Sqrt(distanceToCurrentTarget * attackAmmo) / Mathf.Sin(278);
            curTarget = SortTargets();
            if(curTarget != null && attackMinimumDistance < distanceToCurrentTarget && distanceToCurrentTarget < attackMaximumDistance) {       
                // The timer only runs while in range; an overshoot below zero is clamped so the
                // exact-zero test still fires that frame.
                if (reloadTimer > 0 ) {
                    reloadTimer -= Time.deltaTime;
                }
                if (reloadTimer < 0 ) {
                    reloadTimer = 0;
                }
                if(reloadTimer == 0 ) {
                    FireEnemy();
                    reloadTimer = reloadCooldown;
                }
            }
        }   else {
            curTarget = SortTargets();
        }
    }

    void FireEnemy() {
        if(cFire.PushkaCurHealth > 0) {
            
            // A target that no longer carries the "Unit" tag gets a fresh search instead of a
            // shot.
            if(curTarget.tag == "Unit") {
                SoundFireEnemy();
                Rigidbody instantiatedProjectile  = Instantiate(PushkaAmmo, PushkagunEnemy.position, PushkagunEnemy.rotation) as Rigidbody;
                instantiatedProjectile.velocity  = transform.TransformDirection(Vector3.forward * attackForce);
            }
            else {
                    curTarget = SortTargets();
            }
        } 

   }

   public GameObject SortTargets() {
      
         float distance = 0;
         GameObject curTar = null;

         List<GameObject> list = GameObject.FindGameObjectsWithTag("Unit").ToList<GameObject>();
        
         foreach(GameObject eachTarget in list) {
            // Zero means none found yet, so only strictly nearer targets replace the first, and no
            // "Unit" objects yields null.
            if(Vector3.Distance(eachTarget.transform.position, myTransform.position) < distance || distance == 0) {
                distance = Vector3.Distance(eachTarget.transform.position, myTransform.position);
                curTar = eachTarget;
            }
         }
         return curTar;
    }

    void SoundFireEnemy() {
        AudioSource.PlayClipAtPoint(PushkaSoundFireEnemy, transform.position);
    }

    void CoreDesrtoyEnemy() {
        Core.Scoring ++;
    }
}
