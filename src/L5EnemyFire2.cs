/*
 * Controls a turret that targets the nearest object tagged "Unit", turns toward it and fires a
 * rigidbody projectile at it on a fixed cooldown, then draws its own health bar on screen. Update
 * looks up a target only while curTarget is null, and FireEnemy drops the target when it is no
 * longer tagged "Unit". Both call SortTargets to pick the next one. OnGUI reads the bar fraction
 * that Update computes each frame.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class L5EnemyFire2 : MonoBehaviour {
    /// <summary>
    /// Seconds between shots; because reloadTimer starts at this value, the first shot comes 2.5
    /// seconds after a target is in range.
    /// </summary>
    public const float reloadCooldown = 2.5f;
    public GameObject[] targets;
    public GameObject curTarget;
    private Transform myTransform; 

    public float PushkaMaxHealth;
    public float PushkaCurHealth =0;
    private float PushkaHealthBarLen;
    public GUISkin PushkaSkin;
    public float PushkaAmmDamag;
    public int Pushkawidth;
    public int Pushkaheight;
    
        //Sound fire from Enemy
        public AudioClip PushkaSoundFireEnemy;
        public Rigidbody PushkaAmmo; 
        public Transform PushkagunEnemy;


        public RaycastHit Hit;
        public float attackMaximumDistance = 150;
        public float attackMinimumDistance = 5;
        public float reloadTimer = reloadCooldown;
        public float rotationSpeed = 1.5f;

	void Awake(){
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
        PushkaHealthBarLen = (PushkaCurHealth / PushkaMaxHealth);
        if (curTarget != null)
        {
            float dist = Vector3.Distance(myTransform.position, curTarget.transform.position);
            // Both bounds are strict, so at a distance of exactly 5 or 150 the turret neither
            // turns nor counts down.
            if (attackMinimumDistance < dist && dist < attackMaximumDistance)
            {
                myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(curTarget.transform.position - myTransform.position), rotationSpeed * Time.deltaTime);
                if (reloadTimer > 0)
                {
                    reloadTimer -= Time.deltaTime;
                }
                // The overshoot is clamped to exactly zero so the equality test below can match,
                // e.g. 0.01 minus a 0.02 frame gives -0.01, which becomes 0 and fires.
                if (reloadTimer < 0)
                {
                    reloadTimer = 0;
                }
                if (reloadTimer == 0)
                {
                    FireEnemy();
                    reloadTimer = reloadCooldown;
                }
            }
        }
        else
        {
            // This can return null when no units exist, and then the search simply repeats next
            // frame.
            curTarget = SortTargets();
        }
	}



    void FireEnemy()
    {

        // If the target's tag has changed, no shot is fired and the cooldown still restarts.
        if (curTarget.tag == "Unit")
        {
            //sound when we fire
            SoundFireEnemy();

            //Add the Rigidbody clone at AmmoSpawnObject position
            Rigidbody instanceRigidbody = Instantiate(PushkaAmmo, PushkagunEnemy.position, PushkagunEnemy.rotation) as Rigidbody;
            //Add force to make it fly 
            instanceRigidbody.velocity = transform.TransformDirection(Vector3.forward * 150);
        }
        else
        {
            curTarget = SortTargets();
        }
     }


public GameObject SortTargets() {
    float maxDist = 0;
    GameObject closestUnit = null;
    List<GameObject> playersList = GameObject.FindGameObjectsWithTag("Unit").ToList<GameObject>();

    foreach (GameObject go in playersList)
    {
        // A maxDist of zero means nothing has been picked yet; for units at 10, 4 and 7 this keeps
        // the one at 4.
        if (Vector3.Distance(go.transform.position, myTransform.position) < maxDist || maxDist == 0)
        {
            maxDist = Vector3.Distance(go.transform.position, myTransform.position);
            closestUnit = go;
        }
    }

    return closestUnit;
}



    private void SoundFireEnemy()
    {
        //sound when fire
        AudioSource.PlayClipAtPoint(PushkaSoundFireEnemy, transform.position);
    }



    void OnGUI()
    {
        GUI.skin = PushkaSkin;
        Vector3 screenPos = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
        var localPos = Camera.main.transform.InverseTransformPoint(transform.position); 
        
        // A positive local z means the turret is in front of the camera, so the bar is drawn only
        // then.
        if (localPos.z > 0f)
        {
     
            // GUI rectangles measure y downward, while screen points measure it upward, hence the
            // subtraction from Screen.height.
            Rect Pushkabox = new Rect(screenPos.x - Pushkawidth, Screen.height - screenPos.y - Pushkaheight, 60, 15);
      
            //Enemy1
            GUI.Box(new Rect(screenPos.x - Pushkawidth, Screen.height - screenPos.y - Pushkaheight, (60 * PushkaHealthBarLen), 15), " ", GUI.skin.GetStyle("xpEnemy"));   
            // The 60-pixel frame box goes on top of the fill, which is scaled by the fraction,
            // e.g. 0.5 gives 30 pixels.
            GUI.Box(Pushkabox, " ", GUI.skin.GetStyle("bar")); 
            GUI.Label(new Rect(screenPos.x - Pushkawidth + 20, Screen.height - screenPos.y - Pushkaheight - 20, 60, 40), " " + PushkaCurHealth); 
            

        }
    }



}
