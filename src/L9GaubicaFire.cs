/*
 * Aims fire at the nearest "Player"-tagged object: each frame it sizes a launch speed from the
 * target distance, re-selects the target, and while that distance lies between 10 and 250 counts
 * down a reload timer, firing when it reaches zero. It has no health of its own and stops firing
 * once the linked L9GaubicaSkin's health is zero.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class L9GaubicaFire : MonoBehaviour {

    public GameObject[] targets;
    public GameObject curTarget;
    public float attackMaximumDistance = 250;
    public float attackMinimumDistance = 10;
    /// <summary>
    /// The first shot waits 9.5 seconds of in-range time, later ones 8.5.
    /// </summary>
    public float reloadTimer = 9.5f;
    private Transform myTransform;
    public L9MoveTank Core;
    public const float reloadCooldown = 8.5f;
    public AudioClip PushkaSoundFireEnemy;
    public Rigidbody PushkaAmmo;
    public float attackForce;
    public float attackAmmo = 11;
    public Transform PushkagunEnemy;
    public RaycastHit Hit;
    public L9GaubicaSkin cFire;

    void Awake() {
        myTransform = transform;
    }

    void Update() {
        if(curTarget != null) {
            float distanceToCurrentTarget = Vector3.Distance(myTransform.position, curTarget.transform.position);
            // Speed grows with the square root of distance times attackAmmo, e.g. 100 units with
            // attackAmmo 11 gives sqrt(1100), about 33.2, before division by the fixed
            // Mathf.Sin(278) value.
            attackForce = Mathf.Sqrt(distanceToCurrentTarget * attackAmmo) / Mathf.Sin(278);
            curTarget = SortTargets();
            if(curTarget != null && attackMinimumDistance < distanceToCurrentTarget && distanceToCurrentTarget < attackMaximumDistance) {     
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
           

            if(curTarget.tag == "Player") {
                SoundFireEnemy();
                Rigidbody instantiatedProjectile  = Instantiate(PushkaAmmo, PushkagunEnemy.position, PushkagunEnemy.rotation) as Rigidbody;
                // Spawned at the gun's position and rotation, launched along this object's forward
                // axis at attackForce.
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

         List<GameObject> list = GameObject.FindGameObjectsWithTag("Player").ToList<GameObject>();
        
         foreach(GameObject eachTarget in list) {
            // Zero means no target found yet, so only strictly nearer targets replace the first;
            // an empty search yields null.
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
