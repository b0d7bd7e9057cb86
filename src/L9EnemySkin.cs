/*
 * Runs an enemy gun that picks the nearest "Player"-tagged object, turns and drives toward it
 * while it lies between attackMinimumDistance and attackMaximumDistance, and fires each time a
 * reload countdown reaches zero. "Amm"-tagged trigger hits drain its health; at zero it stops
 * firing, adds one to Core.Scoring and, if PushkaExplFire is set, shows the explosion and freezes,
 * with the kill that reaches CoreLavel saving progress and loading scene 3. OnGUI draws the health
 * ratio that Update computes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class L9EnemySkin : MonoBehaviour {
    
    public GameObject[] targets;
    public GameObject curTarget;
    public int moveSpeed = 3;
    private Transform myTransform;
    public float attackMaximumDistance = 150;
    public float attackMinimumDistance = 1;
    public float PushkaMaxHealth;
    public float PushkaCurHealth;
    private float PushkaHealthBarLen;
    public GUISkin PushkaSkin;
    public float PushkaAmmDamag;
    public GameObject PushkaExplFire;
    public int Pushkawidth;
    public int Pushkaheight;
    /// <summary>
    /// Starts full, so the first shot comes after 2.5 seconds of in-range time.
    /// </summary>
    public float reloadTimer = reloadCooldown;
    public GameObject PushkaMiniMap;
    public L9MoveTank Core;
    public const float reloadCooldown = 2.5f;
    public AudioClip PushkaSoundFireEnemy;
    public AudioClip PushkaSoundDestroy;
    public Rigidbody PushkaAmmo;
    public float rotationSpeed = 1.5f;
    public Transform PushkagunEnemy;
    public int CoreLavel = 11;
    /// <summary>
    /// Cleared on death so FireEnemy stops spawning projectiles.
    /// </summary>
    private bool canFire = true;
    public RaycastHit Hit;

    void Awake() {
        myTransform = transform;
    }
    
    void Start() {
        PushkaExplFire.SetActive(false);
    }
     
    void Update() {
        
        PushkaHealthBarLen = PushkaCurHealth / PushkaMaxHealth;
        if(curTarget != null) {
            // Measured to the target held before SortTargets runs, so the range test below uses
            // that distance.
            float distanceToCurrentTarget = Vector3.Distance(myTransform.position, curTarget.transform.position);
            curTarget = SortTargets();
            if(curTarget != null && attackMinimumDistance < distanceToCurrentTarget && distanceToCurrentTarget < attackMaximumDistance) {
                myTransform.rotation = Quaternion.Slerp(myTransform.rotation, 
                              Quaternion.LookRotation(curTarget.transform.position - myTransform.position),
                              rotationSpeed * Time.deltaTime);
                myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
                // The countdown only advances while a target is in range; an overshoot is clamped
                // so the exact-zero test fires, e.g. 0.01 left minus a 0.016 frame gives -0.006,
                // clamped to 0, a shot, then a reset to 2.5.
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
    
    void OnTriggerEnter(Collider other) {
        
        if(other.collider.tag == "Amm" && PushkaCurHealth > 0) {
            PushkaCurHealth = PushkaCurHealth - PushkaAmmDamag;

            if(PushkaCurHealth <= 0) {
                tag="Untagged";
                canFire = false;
                PushkaCurHealth = 0;
                SoundDestroyEnemy();
                CoreDesrtoyEnemy();
                
                if(PushkaExplFire) {
                   
                    
                    // Runs only when PushkaExplFire is assigned; Scoring already includes this
                    // kill.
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

    void FireEnemy() {
        if(canFire) {
            // Only targets still tagged "Player" are shot at; anything else triggers a fresh
            // nearest-target search instead.
            if(curTarget.tag == "Player") {

                SoundFireEnemy();

                Rigidbody instantiatedProjectile  = Instantiate(PushkaAmmo, PushkagunEnemy.position, PushkagunEnemy.rotation) as Rigidbody;
                // Spawned at the gun's position and rotation but pushed along this object's own
                // forward axis at 150 units per second.
                instantiatedProjectile.velocity  = transform.TransformDirection(Vector3.forward * 150);
            }
            else {
                    curTarget = SortTargets();
            }
        } 
   } 
    

     public GameObject SortTargets() {
      
         // Zero doubles as "nothing found yet": the first target is always taken, after that only
         // strictly nearer ones. Targets at 30, 12 and 20 units leave the one at 12; an empty
         // search returns null.
         float distance = 0;
         GameObject curTar = null;

         List<GameObject> list = GameObject.FindGameObjectsWithTag("Player").ToList<GameObject>();
        
         foreach(GameObject eachTarget in list) {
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

    void SoundDestroyEnemy() {
        AudioSource.PlayClipAtPoint(PushkaSoundDestroy, transform.position);
    }

    void CoreDesrtoyEnemy() {
        Core.Scoring ++;
    }

    void OnGUI() {
        GUI.skin = PushkaSkin;
        Vector3 PushkaScreenPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Vector3 localPos = Camera.main.transform.InverseTransformPoint(transform.position);
        if(localPos.z > 0)  {
            // The bar is offset left by Pushkawidth and up by Pushkaheight, with y flipped from
            // bottom-up screen space to top-down GUI space.
            Rect totalHPPushka = new Rect(PushkaScreenPos.x - Pushkawidth, Screen.height - PushkaScreenPos.y - Pushkaheight, 60, 15);
            GUI.Box(new Rect(PushkaScreenPos.x - Pushkawidth, Screen.height - PushkaScreenPos.y - Pushkaheight, 60 * PushkaHealthBarLen, 15), " ", GUI.skin.GetStyle("xpEnemy"));
            GUI.Box(totalHPPushka,  " ", GUI.skin.GetStyle("bar"));
            // The numeric health label sits 20 pixels right of and 20 above the bar.
            GUI.Label(new Rect(PushkaScreenPos.x - Pushkawidth + 20, Screen.height - PushkaScreenPos.y - Pushkaheight - 20, 60, 40), " " + PushkaCurHealth);
        }
    }
}
