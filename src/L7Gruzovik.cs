/*
 * Drives an enemy toward a target transform, takes damage from triggers tagged "Amm", and draws a
 * health bar over itself. Update refreshes the bar ratio and moves the enemy. OnTriggerEnter
 * counts kills on the shared L7MoveTank CoreGruz and loads scene 4 once three have been counted.
 * OnGUI reads the ratio that Update computed.
 */
using UnityEngine;
 
public class L7Gruzovik: MonoBehaviour
{
	public int moveSpeed = 3;
	public int rotationSpeed = 1;
	public int maxDistance = 3;
	public Transform targetPlayer;
	Transform myTransform;
	public float unitMaxHealth;
	public float unitCurHealth;
	public GameObject unitExplFire;
	float unitHealthBarLen;
	public GUISkin unitSkin;
    public float unitAmmDamag;
	public int unitwidth;
	public int unitheight;
	public GameObject unitMiniMap;
	public L7MoveTank CoreGruz;
	public L7MoveTank PlayerCurHealth;
	public AudioClip EnemyDestroy;
	void Awake()
	{
		myTransform = transform;
	}
	void Start()
	{
		unitExplFire.SetActive (false);
	}

	void Update()
	{

		// Fraction of health left, which OnGUI uses to scale the 60-pixel bar: with 40 of 80
		// health the filled box is 30 pixels wide.
		unitHealthBarLen = unitCurHealth / unitMaxHealth;
		MoveToPlayer();
	}

	void OnTriggerEnter(Collider other)
	{
	
		// The health check keeps a destroyed unit from being destroyed again and counted twice.
		if(other.collider.tag == "Amm"&&unitCurHealth>0)
		{
			unitCurHealth = unitCurHealth- unitAmmDamag;
			if (unitCurHealth <= 0) 
			{
			    unitCurHealth = 0;
				SoundDestroyEnemy();
		        CoreDesrtoyEnemy();
				print (CoreGruz.CoreTransp);
				// The counter is raised before this test, so the third destroyed unit is the one
				// that loads the scene.
				if (CoreGruz.CoreTransp == 3)
					
				{
					Application.LoadLevel(4);
				}
				if (unitExplFire) 
				{
					tag = "Untagged";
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
	  if (PlayerCurHealth.myCurHealth > 0)
	  {
		// Turning goes on after death, but rotationSpeed is 0 by then, so Slerp with t of 0 leaves
		// the rotation unchanged.
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation,Quaternion.LookRotation(targetPlayer.position - myTransform.position), rotationSpeed * Time.deltaTime);
		if(Vector3.Distance(targetPlayer.position, myTransform.position) >= maxDistance&&unitCurHealth>0)
		{
			myTransform.position +=myTransform.forward*moveSpeed*Time.deltaTime;
		}
   }
	}

	void CoreDesrtoyEnemy()
	{

		CoreGruz.CoreTransp++;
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
			Rect box1 = new Rect(posi.x - unitwidth, Screen.height - posi.y - unitheight, 60, 15);
		    GUI.Box(new Rect(posi.x - unitwidth, Screen.height - posi.y - unitheight, 60 * unitHealthBarLen, 15), " ", GUI.skin.GetStyle("xpEnemy"));
            GUI.Box(box1, " ", GUI.skin.GetStyle("bar"));
		    GUI.Label(new Rect(posi.x - unitwidth + 20, Screen.height - posi.y - unitheight-20, 60, 40), " " + unitCurHealth);
		}
	}
}
