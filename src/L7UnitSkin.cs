/*
 * Chases the object tagged "Player", loses unitAmmDamag health per "Amm" trigger, and on death
 * adds one to Core.Scoring. When Scoring reaches CoreLavel, it writes CoreLavel to the "NextLavel"
 * PlayerPrefs key if the saved value is lower, then loads scene 3.
 */
using UnityEngine;
 
public class L7UnitSkin: MonoBehaviour
{
	public int moveSpeed = 3;
	public int rotationSpeed = 1;
	public int maxDistance = 1;
	public Transform targetPlayer;
	Transform myTransform;
	public float unitMaxHealth = 80.0f;
	public float unitCurHealth = 80.0f;
	public GameObject unitExplFire;
	float unitHealthBarLen;
	public GUISkin unitSkin;
    public float unitAmmDamag = 25f;
	public int unitwidth;
	public int unitheight = 50;
	public GameObject unitMiniMap;
	public int CoreLavel = 9;
	public L7MoveTank Core;
	public L7MoveTank PlayerCurHealth;
	public AudioClip EnemyDestroy;

	void Awake()
	{
		myTransform = transform;
	}
	void Start()
	{
		GameObject goPlayer = GameObject.FindGameObjectWithTag ("Player");
		targetPlayer = goPlayer.transform;
		unitExplFire.SetActive (false);
		// Overrides whatever maxDistance was set in the Inspector, so the unit stops 5 units from
		// the player.
		maxDistance = 5;
		
	}

	void Update()
	{

		unitHealthBarLen = unitCurHealth / unitMaxHealth;
	MoveToPlayer();
	}

	void OnTriggerEnter(Collider other)
	{
	
		if(other.collider.tag == "Amm"&&unitCurHealth>0)
		{
			// With the defaults of 80 health and 25 damage, hits leave 55, 30, 5, then -20, which
			// is clamped to 0, so the fourth hit destroys it.
			unitCurHealth = unitCurHealth- unitAmmDamag;
			if (unitCurHealth <= 0) 
			{
			    tag = "Untagged";
				unitCurHealth = 0;
				SoundDestroyEnemy();
		        CoreDesrtoyEnemy();
				if (Core.Scoring == CoreLavel)
				{
					// Only raises the saved value, so finishing an earlier level never lowers
					// stored progress.
					if (PlayerPrefs.GetInt ("NextLavel") < CoreLavel) 
					{
						PlayerPrefs.SetInt ("NextLavel", CoreLavel);
					
					}
					Application.LoadLevel(3);
				}
				if (unitExplFire) 
				{
					var enemyfire = GetComponentInChildren<L7EnemyFire>();
					// Turns off the L7EnemyFire found on this object or its children before the
					// explosion is shown.
					enemyfire.active = false;
					
					unitExplFire.SetActive (true);
					
					Destroy (unitMiniMap, 1);
				
					moveSpeed = 0;
					rotationSpeed = 0;
				}
			}
		}
	}
	void MoveToPlayer()
	{
		if ( PlayerCurHealth.myCurHealth>0)
		
		{
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation,Quaternion.LookRotation(targetPlayer.position - myTransform.position), rotationSpeed * Time.deltaTime);
		if(Vector3.Distance(targetPlayer.position, myTransform.position) >= maxDistance&&unitCurHealth>0)
		{
			myTransform.position +=myTransform.forward*moveSpeed*Time.deltaTime;
		}

		}
	}

	void CoreDesrtoyEnemy()
	{

		Core.Scoring++;
	}
	
	void SoundDestroyEnemy()
	{
		AudioSource.PlayClipAtPoint(EnemyDestroy,transform.position);
	}
   void OnGUI()
	{
		GUI.skin = unitSkin;
		Vector3 posi = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		Vector3 localpos = Camera.main.transform.InverseTransformPoint(transform.position);
		if (localpos.z>0)
		
		{
			// GUI y grows downward while screen-point y grows upward, hence Screen.height -
			// posi.y. The localpos.z > 0 test above keeps the bar hidden for units behind the
			// camera.
			Rect box1 = new Rect(posi.x - unitwidth, Screen.height - posi.y - unitheight, 60, 15);
			GUI.Box(new Rect(posi.x - unitwidth, Screen.height - posi.y - unitheight, 60 * unitHealthBarLen, 15), " ", GUI.skin.GetStyle("xpEnemy"));
			GUI.Box(box1, " ", GUI.skin.GetStyle("bar"));
			GUI.Label(new Rect(posi.x - unitwidth + 20, Screen.height - posi.y - unitheight-20, 60, 40), " " + unitCurHealth);
		}
	}
}
