/*
 * Drives an enemy that turns and advances toward the object tagged "Flag" while the player tank
 * still has health, loses health on trigger contact with "Amm"-tagged colliders, and draws a
 * floating health bar. Update refreshes the bar ratio that OnGUI reads. On death it adds one to
 * the shared Core.Scoring counter, and the kill that makes it equal CoreLavel saves progress and
 * loads scene 3.
 */
using UnityEngine;


public class L8UnitSkin : MonoBehaviour {
    

    public Transform targetPlayer;
    public int moveSpeed = 3;
    public int rotationSpeed = 1;
    private Transform myTransform;
    public float unitMaxHealth = 80.0f;
    public float unitCurHealth = 80.0f;
    public int maxDistance = 1;
    public float unitAmmDamag = 25.0f;
    public GameObject unitExplFire;
    private float unitHealthBarLen;
    public GUISkin unitSkin;
    public int unitwidth;
    public int unitheight = 50;
    public GameObject unitMiniMap;
    public L8MoveTank Core;
    public L8MoveTank PlayerCurHealth;
    public int CoreLavel = 10;
    public AudioClip EnemyDestroy;
    

    void Awake() {
        myTransform = transform;

    }



    void Start() {
        GameObject go = GameObject.FindGameObjectWithTag("Flag");
        targetPlayer = go.transform;
        unitExplFire.SetActive(false);
        // Overrides any inspector value, so the unit stops advancing once within 5 units of the
        // flag.
        maxDistance = 5;


    }



    void Update() {

        // Fraction of health left, e.g. 55 of 80 gives 0.6875, which OnGUI turns into a
        // 41.25-pixel fill of the 60-pixel bar.
        unitHealthBarLen = unitCurHealth / unitMaxHealth;
        MoveToPlayer();
       
    }



    void OnTriggerEnter(Collider other) {
        
       
        // The health check ignores hits on a unit already at zero; with the defaults, 25 damage on
        // 80 health takes four hits (80, 55, 30, 5, then below zero, clamped to 0).
        if(other.collider.tag == "Amm" && unitCurHealth > 0) {
            unitCurHealth = unitCurHealth - unitAmmDamag;
            
            if(unitCurHealth <= 0) {
                // Dropping the tag removes the wreck from tag-based lookups.
                tag="Untagged";
                unitCurHealth = 0;
                SoundDestroyEnemy();
                CoreDesrtoyEnemy();

                // Scoring has just been incremented, so the count compared here includes this
                // kill.
                if(Core.Scoring == CoreLavel) {
                    if(PlayerPrefs.GetInt("NextLavel") < CoreLavel) {
                        PlayerPrefs.SetInt("NextLavel", CoreLavel);
                    }
                    Application.LoadLevel(3);

                }

                if (unitExplFire) {
                    L8EnemyFire enemyFire = (L8EnemyFire)GetComponentInChildren(typeof(L8EnemyFire));
                    enemyFire.active = false;
                    unitExplFire.SetActive(true);
                    Destroy(unitMiniMap, 1);
                    moveSpeed = 0;
                    rotationSpeed = 0;
                }
            }
        }
    }
    
    void MoveToPlayer() {
        if(PlayerCurHealth.myCurHealth > 0) {
            myTransform.rotation = Quaternion.Slerp(myTransform.rotation, 
                              Quaternion.LookRotation(targetPlayer.position - myTransform.position),
                              rotationSpeed * Time.deltaTime);
                      
            // The health test keeps a destroyed unit in place even while moveSpeed is nonzero, as
            // it stays when unitExplFire is unset.
            if(Vector3.Distance(targetPlayer.position, myTransform.position) >= maxDistance && unitCurHealth > 0) {
                myTransform.position +=  myTransform.forward * moveSpeed * Time.deltaTime;
            }
        }
    }
    
    void CoreDesrtoyEnemy() {
        Core.Scoring ++;
    }

    void SoundDestroyEnemy() {
        AudioSource.PlayClipAtPoint(EnemyDestroy, transform.position);
    }
    
    void OnGUI() {
        GUI.skin = unitSkin;
        Vector3 unitScreenPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Vector3 localPos = Camera.main.transform.InverseTransformPoint(transform.position);
        // Nothing is drawn unless the unit is in front of the main camera.
        if(localPos.z > 0)  {
            // GUI space counts y from the top while screen points count it from the bottom, hence
            // Screen.height minus the screen y.
            Rect unitTotal = new Rect(unitScreenPos.x - unitwidth, Screen.height - unitScreenPos.y - unitheight, 60, 15);
            GUI.Box(new Rect(unitScreenPos.x - unitwidth, Screen.height - unitScreenPos.y - unitheight, 60 * unitHealthBarLen, 15), " ", GUI.skin.GetStyle("xpEnemy"));
            GUI.Box(unitTotal,  " ", GUI.skin.GetStyle("bar"));
            GUI.Label(new Rect(unitScreenPos.x - unitwidth + 20, Screen.height - unitScreenPos.y - unitheight - 20, 60, 40), " " + unitCurHealth);
        }
    }
}
