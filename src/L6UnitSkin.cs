/*
 * Moves an enemy toward the object tagged "Player" while that player's health is above zero, and
 * takes damage from "Amm" triggers. On death it adds one to the shared score on Core. When that
 * score reaches CoreLavel it records progress in PlayerPrefs and loads scene 3. OnGUI draws a
 * health bar above the unit.
 */
using UnityEngine;


public class L6UnitSkin : MonoBehaviour
{
	public Transform targetPlayer;
	private Transform myTransform;
	public  int moveSpeed = 3;
	public  int rotationSpeed = 1;
	public  int maxDistance = 1;
	
	public  GameObject unitExplFire;
	public  float unitMaxHealth = 80.0f;
	public  float unitCurHealth = 80.0f;
	public  float unitAmmDamag = 25.0f;
	float unitHealthBarLen;
	public  GUISkin unitSkin;
	public int unitwidth;
	public int  unitheight = 50;
	public GameObject unitMiniMap;
	
	public AudioClip EnemyDestroy;
	/// <summary>
	/// Core holds the kill count and PlayerCurHealth supplies the player's health; both are
	/// L6MoveTank references assigned from outside.
	/// </summary>
	public L6MoveTank Core;
	public L6MoveTank PlayerCurHealth;
	public  int CoreLavel = 8;
	
	void Awake()
	{
		myTransform = transform;
	}
	void Start()
	{
		GameObject go = GameObject.FindGameObjectWithTag("Player");
		targetPlayer = go.transform;
		
		unitExplFire.SetActive(false);
		// Overrides any inspector value, so the unit stops once it is within 5 units of the
		// player.
		maxDistance = 5;
	}
	void Update()
	{
		unitHealthBarLen = unitCurHealth / unitMaxHealth;
		this.MoveToPlayer();
	}
	private	void OnTriggerEnter(Collider other)
		{
		if(other.collider.tag == "Amm" && unitCurHealth > 0)
		{
			unitCurHealth = unitCurHealth - unitAmmDamag;
			if (unitCurHealth <= 0)
			{
				tag = "Untagged";
				unitCurHealth = 0;
				this.SoundDestroyEnemy();
				// Scoring is raised before the comparison, so with CoreLavel 8 the kill that moves
				// it from 7 to 8 ends the level.
				this.CoreDesrtoyEnemy();
				
				if (Core.Scoring == CoreLavel)
				{
					// The saved level only rises; a higher stored value is kept.
					if (PlayerPrefs.GetInt("NextLavel") < CoreLavel)
					{
						PlayerPrefs.SetInt("NextLavel", CoreLavel);
					}
					Application.LoadLevel(3);
				}
				
				if(unitExplFire)
				{
					L6EnemyFire enemyFire = GetComponentInChildren<L6EnemyFire>();
					enemyFire.active = false;
					unitExplFire.SetActive(true);
					
					Destroy (unitMiniMap, 1.0f);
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
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetPlayer.position - myTransform.position), rotationSpeed * Time.deltaTime);

			// Turning continues at any distance, but the unit moves only while it is at least
			// maxDistance away and still has health.
			if(Vector3.Distance(targetPlayer.position, myTransform.position) >= maxDistance && unitCurHealth > 0)
			{
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
			}
		}
	}
	private void CoreDesrtoyEnemy()
	{
		Core.Scoring++;
	}
	private void SoundDestroyEnemy()
	{
		AudioSource.PlayClipAtPoint(EnemyDestroy, transform.position);
	}
	
	void OnGUI()
	{
		GUI.skin = unitSkin;
		Vector3 W2S = Camera.main.WorldToScreenPoint (gameObject.transform.position);
		Vector3 V3S = Camera.main.transform.InverseTransformPoint (transform.position);

		if (V3S.z > 0)
		{
			Rect AllBar = new Rect(W2S.x - unitwidth, Screen.height - W2S.y - unitheight, 60, 15);
			// Filled width is 60 pixels times unitHealthBarLen, and y is flipped because GUI
			// coordinates grow downward.
			GUI.Box(new Rect(W2S.x - unitwidth, Screen.height - W2S.y - unitheight, 60 * unitHealthBarLen, 15), " ", GUI.skin.GetStyle("xpEnemy"));
			GUI.Box (AllBar, " ", GUI.skin.GetStyle("bar"));
			GUI.Label(new Rect(W2S.x - unitwidth + 20, Screen.height - W2S.y - unitheight - 20, 60, 40), " " + unitCurHealth);
		}
	}
}
