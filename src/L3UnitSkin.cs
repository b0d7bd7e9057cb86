/*
 * Drives an enemy tank toward the object tagged "Player" while that player's health is above zero,
 * and draws a health bar over it. Each trigger hit from an "Amm" object subtracts unitAmmDamag;
 * the hit that empties health plays a sound, adds one to Core.Scoring and starts the explosion
 * effect. When the score reaches CoreLavel, it may save progress and load scene 3.
 */
using UnityEngine;

public class L3UnitSkin : MonoBehaviour {

	public Transform targetPlayer;
	private Transform myTransform;
	public int moveSpeed = 3;
	public int rotationSpeed = 1;
	public int maxDistance = 1;
	public GameObject unitExplFire;
	
	//Unit HealthBar
	public float unitMaxHealth = 80;
	public float unitCurHealth = 80;
	private float unitHealthBarLen;
	
	public float unitAmmDamag = 25;
	public GUISkin unitSkin;
	
	//This is to control the unit height portion on screen when this tank is in move
	public int unitwidth;
	public int unitheight = 50;
	public GameObject unitMiniMap;
	
	public int CoreLavel = 5;
	public L3MoveTank Core;
	
	public L3MoveTank PlayerCurHealth;
	
	//Sound Effect For Enemy Destroy
	public AudioClip EnemyDestroy;
	
	void Awake() 
	{
		myTransform = transform;
	}

	void Start()
	{
		GameObject go = GameObject.FindGameObjectWithTag("Player");
		targetPlayer = go.transform;
		
		unitExplFire.SetActive(false);
		// The inspector value is replaced here, so the tank stops 5 units from the player.
		maxDistance = 5;
	}
	
	void Update()
	{
		// Fill fraction of the health bar, for example 55/80 = 0.6875, which draws about 41 of the
		// bar's 60 pixels.
		unitHealthBarLen = unitCurHealth/unitMaxHealth;
		MoveToPlayer();
		
	}

	void OnTriggerEnter(Collider other)
	{
		// The health check stops a dead tank from scoring again.
		if(other.collider.tag == "Amm" && unitCurHealth>0)
		{
			unitCurHealth -= unitAmmDamag;
			
			if(unitCurHealth <= 0)
			{
				unitCurHealth = 0;
				SoundDestroyEnemy();
				CoreDesrtoyEnemy();
				// For example, with CoreLavel 5, the fifth kill loads the next scene.
				if(Core.Scoring==CoreLavel)
				{
					// The saved level only rises, so replaying an earlier level keeps later
					// progress.
					if(PlayerPrefs.GetInt("NextLavel")<CoreLavel)
					{
						PlayerPrefs.SetInt("NextLavel",CoreLavel);
					}
					
					Application.LoadLevel(3);
					
				}
				
				
				if(unitExplFire)
				{
					L3EnemyFire Fire = GetComponentInChildren<L3EnemyFire>();
					Fire.active = false;
					unitExplFire.SetActive(true);
					Destroy(unitMiniMap,1);
					moveSpeed = 0;
					rotationSpeed = 0;
				
				}
			}			
		}
	}	

	
	void MoveToPlayer()
	{
		if(PlayerCurHealth.myCurHealth > 0)
		{
			//Set enemy rotation to look at the player's current position
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetPlayer.position - myTransform.position), rotationSpeed * Time.deltaTime);
							
		
			if(Vector3.Distance(targetPlayer.position, myTransform.position)>= maxDistance && unitCurHealth >0)
		  {
				//Set enemy position to move
				myTransform.position += myTransform.forward*moveSpeed*Time.deltaTime;
			}
		
		}
	}
	
	void CoreDesrtoyEnemy()
	{
		Core.Scoring ++;
	}
	
	void SoundDestroyEnemy()
	{
		AudioSource.PlayClipAtPoint(EnemyDestroy,transform.position);
	}
	void OnGUI()
	{
		GUI.skin = unitSkin;
		Vector3 unitposition = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		Vector3 localPos = Camera.main.transform.InverseTransformPoint(transform.position);
		
		// A point behind the camera still projects to screen coordinates, so the bar is drawn only
		// when z is positive.
		if(localPos.z>0)
		{

		// Screen y is flipped because WorldToScreenPoint counts from the bottom and GUI counts
		// from the top.
		Rect unitrect = new Rect(unitposition.x - unitwidth,
								Screen.height - unitposition.y - unitheight, 
								60, 15);
									
		GUI.Box(new Rect(unitposition.x - unitwidth,
								Screen.height - unitposition.y - unitheight, 
								60*unitHealthBarLen, 15),
								" ",GUI.skin.GetStyle("xpEnemy"));
			
		GUI.Box(unitrect," ", GUI.skin.GetStyle("bar"));
		GUI.Label(new Rect(unitposition.x - unitwidth+20,
								Screen.height -	unitposition.y - unitheight- 20, 60,40),
								" "+unitCurHealth);
		}
		else 
		return;
		
	}
}
