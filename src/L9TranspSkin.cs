/*
 * Drives an enemy that turns toward and moves at the nearest object tagged "Unit", fires
 * projectiles on a timer, loses health from "Amm" triggers and draws a health bar above itself.
 * Update refreshes the target through SortTargets, and while the target is within the distance
 * band it steers, advances and counts reloadTimer down before calling FireEnemy. OnTriggerEnter
 * lowers PushkaCurHealth, which OnGUI shows through PushkaHealthBarLen, the fraction Update
 * recomputes each frame.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class L9TranspSkin : MonoBehaviour
{
	public const float reloadCooldown = 2.5f;
	public int moveSpeed = 3;
	public GameObject[] targets;
	public float attackMaximumDistance = 150f;
	public float attackMinimumDistance = 1f;
	public float reloadTimer = reloadCooldown;
	public float rotationSpeed = 1.5f;
	public GameObject curTarget;
	private Transform myTransform;
	public float PushkaMaxHealth;
	public float PushkaCurHealth;
	private float PushkaHealthBarLen ;
	public GUISkin PushkaSkin;
	public float PushkaAmmDamag;
	public GameObject PushkaExplFire;
	public int Pushkawidth;
	public int Pushkaheight;
	public GameObject PushkaMiniMap;
	public AudioClip PushkaSoundFireEnemy;
	public AudioClip PushkaSoundDestroy;
	private bool canFire = true;
	public Rigidbody PushkaAmmo;
	public Transform PushkagunEnemy;
    public RaycastHit Hit;
	void Awake()
	{
		myTransform = transform;
	}
	void Start()
	{
		PushkaExplFire.SetActive(false);
	}
	void Update()
	{
		// Fraction of full health, for example 30 / 120 = 0.25, which draws a 15-pixel fill in
		// OnGUI.
		PushkaHealthBarLen = PushkaCurHealth / PushkaMaxHealth;

		if (curTarget!=null)
		{
			// Distance is taken to the previous target before SortTargets replaces it, so the
			// range check below uses that earlier distance.
			float targetDistance = Vector3.Distance(myTransform.position, curTarget.transform.position);
			curTarget = SortTargets ();
			if (curTarget != null && targetDistance > attackMinimumDistance & targetDistance < attackMaximumDistance)
			{		
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(curTarget.transform.position - myTransform.position), rotationSpeed * Time.deltaTime);
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
			
				if (reloadTimer > 0)
				{
					reloadTimer -= Time.deltaTime;
				}
				
				// Clamping an overshoot, such as 0.01 - 0.016 = -0.006, to zero lets the equality
				// test below fire on the same frame.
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
		} else 
		
		{
		curTarget = SortTargets ();
		}
		
	}	
		
	void OnTriggerEnter(Collider other) 
	{
		
		if (other.collider.tag == "Amm" & PushkaCurHealth>0)
		{
			PushkaCurHealth = PushkaCurHealth - PushkaAmmDamag;		
			if (PushkaCurHealth <= 0)
			{
				// Changing the tag drops this object from tag-based searches such as
				// FindGameObjectsWithTag.
				tag = "Untagged";
				canFire = false;
				PushkaCurHealth = 0;
				SoundDestroyEnemy();

				// Movement and rotation stop only when an explosion object is assigned.
				if (PushkaExplFire)
				{
					PushkaExplFire.SetActive(true);
				
					Destroy (PushkaMiniMap, 1);
					this.moveSpeed = 0;
					this.rotationSpeed = 0;
				;}			
			}
		}
	}
	
	void FireEnemy()
	{
		if (canFire)
		{
			if (curTarget.tag == "Unit")		
			{
				SoundFireEnemy();
				Rigidbody instantiatedProjectile = Instantiate(PushkaAmmo, PushkagunEnemy.position, PushkagunEnemy.rotation) as Rigidbody;
				// Velocity follows this object's forward axis at 200 units per second, not the
				// muzzle's rotation.
				instantiatedProjectile.velocity = transform.TransformDirection(Vector3.forward * 200);
			}
			else  {curTarget = SortTargets ();}
		}
	}
	

	
	public GameObject SortTargets()
	{
		float closestDistance = 0;
		GameObject result = null;
		
		List<GameObject> gos;
		gos = GameObject.FindGameObjectsWithTag("Unit").ToList();
		
		foreach (GameObject go in gos)
		{
	
			// Zero means no distance recorded yet, so the first object found is always taken.
			if (Vector3.Distance(go.transform.position, myTransform.position) < closestDistance || closestDistance == 0)
			{
				closestDistance = Vector3.Distance(go.transform.position, myTransform.position);
				result = go;
			}
		}
		return result;
	}
	
	
	
	void SoundFireEnemy()
	{
		AudioSource.PlayClipAtPoint(PushkaSoundFireEnemy, transform.position);
	}
	void SoundDestroyEnemy()
	{
		AudioSource.PlayClipAtPoint(PushkaSoundDestroy, transform.position);
	}
	void OnGUI()
	{
		GUI.skin = PushkaSkin;
        Vector3 screenPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Vector3 localPos = Camera.main.transform.InverseTransformPoint(transform.position);
        // A positive z means the object is in front of the camera; points behind it still project
        // to screen coordinates.
        if (localPos.z > 0)
        {
            // Screen y grows upward while GUI y grows downward, hence Screen.height - screenPos.y.
            Rect Health = new Rect(screenPos.x - (Pushkawidth), Screen.height - screenPos.y - (Pushkaheight), (60), (15));
            GUI.Box(new Rect(screenPos.x - (Pushkawidth), Screen.height - screenPos.y - (Pushkaheight), (60 * PushkaHealthBarLen), (15)), " ", GUI.skin.GetStyle("xpEnemy"));
            GUI.Box(Health, " ", GUI.skin.GetStyle("bar"));
            GUI.Label(new Rect(screenPos.x - (Pushkawidth - 20), Screen.height - screenPos.y - (Pushkaheight + 20), (60), (40)), " " + PushkaCurHealth);
        }
	}
}
