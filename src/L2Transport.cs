using UnityEngine;

public class L2Transport : MonoBehaviour {
//Target player
	public Transform targetPlayer;
	private Transform myTransform; 
	
	//Unit max health
	public float unitMaxHealth;
	//Unit cur health
	public float unitCurHealth;
	
	//Particle smoke
	public GameObject unitExplFire;
	
	private float unitHealthBarLen;
	
	//Unit GUI skin
	public GUISkin unitSkin;
	//Unit ammunition damage
	public float unitAmmDamag;
	
	//Unit speed - rotation
	public int rotationSpeed = 1;
	
	//Unit speed - movement
	public int moveSpeed = 3;
	//Unit distance
	public int maxDistance = 3;
	//Unit health bar width
	public int unitwidth;
	//Unit health bar height
	public int unitheight;
	//MiniMap
	public GameObject unitMiniMap;
	
	
public L2MoveTank Core; 
public L2MoveTank PlayerCurHealth;
public int CoreLavel = 4;

public AudioClip EnemyDestroy;

public GUIText guiTime; 
public int CoreLavelTime = 3;
public float Dtime = 60; 	
	void Awake(){
		//Find the unit
		myTransform = transform;		
	}
	
	/// <summary>
	/// targetPlayer is not looked up here, so it must be assigned in the Inspector. maxDistance
	/// also keeps its Inspector value.
	/// </summary>
	void Start(){		
		//Disable fire at start
		unitExplFire.SetActive(false);
	}
	
	void Update(){
		
		//Call move unit
		unitHealthBarLen = (unitCurHealth / unitMaxHealth);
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
// This runs only on the hit that takes health to zero or below, because the outer check rejects
// hits on a unit that is already dead.
CoreDesrtoyEnemy();
// The check is an exact match, so only the kill that reaches CoreLavel (4 by default) stores
// progress and loads scene index 3. The stored stage never goes down.
if(Core.Scoring == CoreLavel) {
	if (PlayerPrefs.GetInt("NextLavel") < CoreLavel){
						PlayerPrefs.SetInt("NextLavel", CoreLavel);
					}
Application.LoadLevel(3);
}

if(unitExplFire){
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
		
		// Turning and driving pause once the player's health reaches zero. With rotationSpeed 1 at
		// 60 fps, each frame turns about 0.016 of the remaining angle.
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
        	// The bar's 60 pixels are filled by the health ratio, so 30 of 120 gives 15 pixels.
        	// unitMaxHealth has no default, so it must be set above zero.
        	GUI.Box(new Rect( screenPos.x - unitwidth, Screen.height - screenPos.y - unitheight, (60) * (unitHealthBarLen), 15), " ", GUI.skin.GetStyle("xpEnemy"));
        	GUI.Box(r, " ", GUI.skin.GetStyle("bar"));
        	//GUI text
        	GUI.Label (new Rect ((screenPos.x - unitwidth) + 20, Screen.height - screenPos.y - unitheight -20, 60, 40 ), " " + (unitCurHealth));
		}
		
	}
}
