/*
 * Moves the body paired with L9GaubicaFire, steering toward the nearest "Player"-tagged object
 * while it is between 5 and 250 units away, and draws a health bar above itself. "Amm"-tagged
 * trigger hits drain PushkaCurHealth, which L9GaubicaFire reads to decide whether to fire. On
 * death it adds one to Core.Scoring and, if PushkaExplFire is set, freezes and shows the
 * explosion, with the kill that makes Scoring equal CoreLavel saving progress and loading scene 3.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class L9GaubicaSkin : MonoBehaviour {
    
    public GameObject[] targets;
    public GameObject curTarget;
    public int moveSpeed = 3;
    private Transform myTransform;
    public float attackMaximumDistance = 250;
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
    public L9MoveTank Core;
    public AudioClip PushkaSoundDestroy;
    public float rotationSpeed = 1.5f;
    public int CoreLavel = 11;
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
            float distanceToCurrentTarget = Vector3.Distance(myTransform.position, curTarget.transform.position);
            // Outside this band the held target is kept and nothing moves; a new target is chosen
            // only while in range or when none is held.
            if(attackMinimumDistance < distanceToCurrentTarget && distanceToCurrentTarget < attackMaximumDistance) {
                myTransform.rotation = Quaternion.Slerp(myTransform.rotation, 
                              Quaternion.LookRotation(curTarget.transform.position - myTransform.position),
                              rotationSpeed * Time.deltaTime);
                myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
                // Re-selecting after the move lets a nearer "Player" object take over on the next
                // frame.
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
                // Untagging removes the wreck from tag lookups; the health check above stops
                // further hits from counting.
                tag="Untagged";
                canFire = false;
                PushkaCurHealth = 0;
                SoundDestroyEnemy();
                CoreDesrtoyEnemy();
                
                if(PushkaExplFire) {
                    // Scoring already includes this kill, so the level ends on the kill that
                    // brings it to CoreLavel.
                    if(Core.Scoring == CoreLavel) {
                       
                        if(PlayerPrefs.GetInt("NextLavel") < CoreLavel) {
                            PlayerPrefs.SetInt("NextLavel", CoreLavel);
                        }
                        Application.LoadLevel(3); 
                    }
                }
                if(PushkaExplFire) {
                    
                    PushkaExplFire.SetActive(true);
                    // The minimap marker is destroyed one second after death.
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

         List<GameObject> list = GameObject.FindGameObjectsWithTag("Player").ToList<GameObject>();
        
         foreach(GameObject eachTarget in list) {
            // Zero marks "none found yet"; e.g. targets at 40 and 25 units leave the one at 25,
            // and an empty list returns null.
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

    void CoreDesrtoyEnemy() {
        Core.Scoring ++;
    }

    void OnGUI() {
        GUI.skin = PushkaSkin;
        Vector3 PushkaScreenPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Vector3 localPos = Camera.main.transform.InverseTransformPoint(transform.position);
        if(localPos.z > 0)  {
            Rect totalHPPushka = new Rect(PushkaScreenPos.x - Pushkawidth, Screen.height - PushkaScreenPos.y - Pushkaheight, 60, 15);
            // Fill width is 60 pixels times the health ratio from Update, drawn beneath the
            // 60-pixel frame box.
            GUI.Box(new Rect(PushkaScreenPos.x - Pushkawidth, Screen.height - PushkaScreenPos.y - Pushkaheight, 60 * PushkaHealthBarLen, 15), " ", GUI.skin.GetStyle("xpEnemy"));
            GUI.Box(totalHPPushka,  " ", GUI.skin.GetStyle("bar"));
            GUI.Label(new Rect(PushkaScreenPos.x - Pushkawidth + 20, Screen.height - PushkaScreenPos.y - Pushkaheight - 20, 60, 40), " " + PushkaCurHealth);
        }
    }
}
