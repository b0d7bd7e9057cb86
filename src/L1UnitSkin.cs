using UnityEngine;


/// <summary>
/// With the defaults, 80 health minus 25 per shell goes 55, 30, 5, then -20, which is clamped to 0,
/// so the fourth hit destroys the unit. The health &gt; 0 check before it keeps this block from
/// running twice.
/// </summary>
public class L1UnitSkin : MonoBehaviour {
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
	
public L1MoveTank Core; 
public L1MoveTank PlayerCurHealth;
public int CoreLavel = 3;

public AudioClip EnemyDestroy;
	
	void Awake(){
		//Find the unit
		myTransform = transform;		
	}
	
	/// <summary>
	/// maxDistance is overwritten with 5 here, so the Inspector value has no effect.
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
CoreDesrtoyEnemy();
// The check is an exact match, so only the kill that reaches the target saves and loads. The saved
// stage is only ever raised.
if(Core.Scoring == CoreLavel) {
	if (PlayerPrefs.GetInt("NextLavel") < CoreLavel){
						PlayerPrefs.SetInt("NextLavel", CoreLavel);
					}
Application.LoadLevel(3);
}

if(unitExplFire){
					var enemyFire = GetComponentInChildren<L1EnemyFire>();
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
	
	/// <summary>
	/// The Slerp factor is rotationSpeed × frame time. At 1 × 0.016 s (60 fps) it covers about 1.6%
	/// of the remaining turn per frame.
	/// </summary>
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
        	// The fill width is 60 × the health ratio, so 50 of 80 gives 37.5 pixels. GUI y runs
        	// downward, which is why the code uses Screen.height - screenPos.y.
        	GUI.Box(new Rect( screenPos.x - unitwidth, Screen.height - screenPos.y - unitheight, (60) * (unitHealthBarLen), 15), " ", GUI.skin.GetStyle("xpEnemy"));
        	GUI.Box(r, " ", GUI.skin.GetStyle("bar"));
        	//GUI text
        	GUI.Label (new Rect ((screenPos.x - unitwidth) + 20, Screen.height - screenPos.y - unitheight -20, 60, 40 ), " " + (unitCurHealth));
		}
		
	}
}
