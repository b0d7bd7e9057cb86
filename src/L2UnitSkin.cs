using UnityEngine;


public class L2UnitSkin : MonoBehaviour {
	//Target player
	public Transform targetPlayer;
	private Transform myTransform; 
	//Particle smoke
	public GameObject unitExplFire; 
	//Unit speed - movement
	public int moveSpeed = 3;
	//Unit speed - rotation
	public int rotationSpeed = 1;
	//Unit distance
	public int maxDistance = 1;
	//Unit max health
	public float unitMaxHealth = 80f;
	//Unit cur health
	public float unitCurHealth = 80f;
	private float unitHealthBarLen;
	//Unit GUI skin
	public GUISkin unitSkin;
	//Unit ammunition damage
	public float unitAmmDamag = 25f;
	//Unit health bar width
	public int unitwidth;
	//Unit health bar height
	public int unitheight = 50;
	//MiniMap
	public GameObject unitMiniMap;
	
	public L2MoveTank Core; 
	public L2MoveTank PlayerCurHealth;
	public int CoreLavel = 4;
	
	public AudioClip EnemyDestroy;
	
	void Awake(){
		//Find the unit
		myTransform = transform;		
	}
	
	/// <summary>
	/// maxDistance is forced to 5 at start. An object tagged "Player" must exist in the scene.
	/// </summary>
	void Start(){
		//Find the player
		GameObject go = GameObject.FindGameObjectWithTag("Player");
		targetPlayer = go.transform;
		
		//Disable fire at start
		unitExplFire.SetActive(false);
		
		//Start move 
		maxDistance = 5;
	}
	
	void Update(){
		//Unit current health calculate
		unitHealthBarLen = (unitCurHealth / unitMaxHealth);
		
		//Call move unit
		MoveToPlayer();
	}
	
	//Hit ammunition
	void OnTriggerEnter(Collider other){
		//Check tag
		if(other.collider.tag == "Amm" && unitCurHealth > 0){
			//Reduce unit health when the ammunition
			unitCurHealth -= unitAmmDamag;
			//Check - if unit health minimum
			if(unitCurHealth <= 0f){
				//Unit current health
				unitCurHealth = 0f;
				//-------------------------------
				SoundDestroyEnemy();
				// With 80 health and 25 damage per shell, health goes 55, 30, 5, then -20, which
				// is clamped to 0 on the fourth hit. The outer health > 0 check stops later hits
				// from scoring again.
				CoreDesrtoyEnemy();
				// Only the exact kill that reaches CoreLavel (4) stores the stage and loads scene
				// index 3. The stored stage is never lowered.
				if(Core.Scoring == CoreLavel) {
					if (PlayerPrefs.GetInt("NextLavel") < CoreLavel){
						PlayerPrefs.SetInt("NextLavel", CoreLavel);
					}
					Application.LoadLevel(3);
				}
				
				// The fire and minimap are handled only when an explosion object is assigned. The
				// minimap is removed after a 1-second delay.
				if(unitExplFire){
					var enemyFire = GetComponentInChildren<L2EnemyFire>();
					enemyFire.active = false;
					
					//Is fire
					unitExplFire.SetActive(true);
					//Destroy mini map
					Destroy(unitMiniMap, 1f);
					
					//Stop move 
					moveSpeed = 0;
					rotationSpeed = 0;
				}
				//-------------------------------
				
				
			}
		}
	}
	
	void MoveToPlayer(){
		//Check player is detroy
		if(PlayerCurHealth.myCurHealth > 0f){
			//Rotate to player
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetPlayer.position - myTransform.position), rotationSpeed * Time.deltaTime);
			//Check distance between unit and player
			if(Vector3.Distance(targetPlayer.position, myTransform.position) >= maxDistance && unitCurHealth > 0){
				//Move straight
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
			}
		}
		
	}
	
	/// <summary>
	//Enemy down
	/// </summary>
	void CoreDesrtoyEnemy()
	{
		Core.Scoring += 1;
	}
	
	/// <summary>
	//Play sound when enemy down
	/// </summary>
	void SoundDestroyEnemy(){
		AudioSource.PlayClipAtPoint(EnemyDestroy, transform.position);
	}
	
	/// <summary>
	/// The bar is drawn only while the unit is in front of the camera (local z &gt; 0). It fills 60
	/// pixels by the health ratio, so 55 of 80 gives 41.25 pixels.
	/// </summary>
	void OnGUI(){
		//GUI skin
		GUI.skin = unitSkin;
		
		//Translate 3d position to screen space
		Vector3 screenPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		//Convert world point to local space
		Vector3 localPos = Camera.main.transform.InverseTransformPoint(transform.position);
		
		//Check - if unit is in distance
		if(localPos.z > 0){
			//GUI box health
			Rect r = new Rect( screenPos.x - unitwidth, Screen.height - screenPos.y - unitheight, 60, 15);
			GUI.Box(new Rect( screenPos.x - unitwidth, Screen.height - screenPos.y - unitheight, (60) * (unitHealthBarLen), 15), " ", GUI.skin.GetStyle("xpEnemy"));
			GUI.Box(r, " ", GUI.skin.GetStyle("bar"));
			//GUI text
			GUI.Label (new Rect ((screenPos.x - unitwidth) + 20, Screen.height - screenPos.y - unitheight -20, 60, 40 ), " " + (unitCurHealth));
		}
		
	}
}
