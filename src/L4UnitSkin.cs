using UnityEngine;

/// <summary>
/// Enemy unit that turns toward and drives at the object tagged "Player", loses health to "Amm"
/// triggers and draws a health bar above itself.
/// </summary>
public class L4UnitSkin : MonoBehaviour {
	
	public int moveSpeed = 3;
	public int rotationSpeed = 1;
	public int maxDistance = 1;
    public Transform targetPlayer;

    private Transform myTransform; 
    public  GameObject unitExplFire;

     
    public float unitMaxHealth = 80.0f;
    public float unitCurHealth = 80.0f;
    private float unitHealthBarLen;
    public GUISkin unitSkin;
    public float unitAmmDamag=25.0f;
    public int unitwidth=0;
    public int unitheight=50;
    public GameObject unitMiniMap;
    public L4MoveTank Core;
    public int CoreLavel = 6;
    public L4MoveTank PlayerCurHealth;

    //sound Effects broke the Enemy
    public AudioClip EnemyDestroy;

    void Awake(){
		myTransform = transform;

    }

	// Use this for initialization
	void Start () {
        GameObject targetPlayer1 = GameObject.FindGameObjectWithTag("Player");
        targetPlayer = targetPlayer1.transform;

        unitExplFire.SetActive(false);

        // Overrides the Inspector value, so the unit always stops 5 units from the player.
        maxDistance = 5;
	}
	
	// Update is called once per frame
	void Update () {
        // Fraction of health left, e.g. 55 / 80 = 0.6875, which gives a 41.25 pixel fill out of
        // 60.
        unitHealthBarLen = (unitCurHealth / unitMaxHealth);
        MoveToPlayer();
	}

    void OnTriggerEnter(Collider other)
    {

        // The health check stops hits on a dead unit from counting the kill again.
        if (other.collider.tag == "Amm" && unitCurHealth > 0)
        {
            // With 80 health and 25 damage per hit, health goes 55, 30, 5, -20, so the fourth hit
            // kills and is clamped to 0.
            unitCurHealth = unitCurHealth - unitAmmDamag;

            if (unitCurHealth <= 0)
            {
                unitCurHealth = 0;

                //add the sound when the enemy is destroyed
                SoundDestroyEnemy();

                //add to the core the destroy enemy
                CoreDesrtoyEnemy();

                // The kill is counted first, so the shot that brings Scoring to CoreLavel is the
                // one that loads the level menu.
                if (Core.Scoring == CoreLavel)
                {

                    //we will SET the saved Lavel into "NextLavel", if it is later
                    if (PlayerPrefs.GetInt("NextLavel") < CoreLavel)
                    {
                        // The saved level is only ever raised here, never lowered.
                        PlayerPrefs.SetInt("NextLavel", CoreLavel);
                    }

                    //load the level with buttons to select a lavel
                    Application.LoadLevel(3);
                }

                //Add the effect and remove the minimap marker in 1sec
                if (unitExplFire)
                {
                    GetComponentInChildren<L4EnemyFire>().active = false;
                    unitExplFire.SetActive(true);
                    Destroy(unitMiniMap, 1.0f);
                    // With both speeds at 0 the Slerp step is 0, so a dead unit neither moves nor
                    // turns.
                    moveSpeed = 0;
                    rotationSpeed = 0;
                }
            }

        }

    }


    void MoveToPlayer()
    {

        //Start moving to Player
        if (PlayerCurHealth.myCurHealth > 0)
        {

            myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetPlayer.position - myTransform.position), rotationSpeed * Time.deltaTime);
            
            // Moves forward only while farther than maxDistance and still alive.
            if (Vector3.Distance(targetPlayer.position, myTransform.position) >= maxDistance && unitCurHealth > 0)
            {
                myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
            }

        }
    }


    void CoreDesrtoyEnemy()
    {
        //count the destroyed enemies
        Core.Scoring = Core.Scoring + 1;

    }


    void SoundDestroyEnemy()
    {
        //sound when this enemy is destroyed
        AudioSource.PlayClipAtPoint(EnemyDestroy, transform.position);
    }




    void OnGUI()
    {
        GUI.skin = unitSkin;
        Vector3 screenPos = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
        var localPos = Camera.main.transform.InverseTransformPoint(transform.position); 
        
        // Points behind the camera would also get screen coordinates, so the bar is drawn only
        // when z is in front.
        if (localPos.z > 0f)
        {
            // GUI rectangles count y from the top while screen points count from the bottom, hence
            // Screen.height - y.
            Rect unitbox = new Rect(screenPos.x - unitwidth, Screen.height - screenPos.y - unitheight, 60, 15);
            GUI.Box(new Rect(screenPos.x - unitwidth, Screen.height - screenPos.y - unitheight, (60 * unitHealthBarLen), 15), " ", GUI.skin.GetStyle("xpEnemy"));   
            GUI.Box(unitbox, " ", GUI.skin.GetStyle("bar")); 
            GUI.Label(new Rect(screenPos.x - unitwidth + 20, Screen.height - screenPos.y - unitheight - 20, 60, 40), " " + unitCurHealth); 
        }
    }


}
