/*
 * Drives a turret-like object that finds the nearest object tagged "Unit", turns and drives toward
 * it, and fires a rigidbody projectile every reloadCooldown seconds while the target is within
 * range. Update chases the current target, or asks SortTargets for one when there is none, and
 * FireEnemy picks again if the target has lost its "Unit" tag. Triggers tagged "Amm" lower health,
 * and at zero the object is untagged, stops firing and freezes with an explosion effect. OnGUI
 * draws a health bar from the fraction Update computes each frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class L6TranspSkin : MonoBehaviour
{
	public GameObject[] targets;
	public GameObject curTarget;
	private Transform myTransform;
	/// <summary>
	/// Seconds between shots; reloadTimer restarts from this value after every shot.
	/// </summary>
	public const float reloadCooldown = 2.5f;

	public float PushkaMaxHealth;
	public float PushkaCurHealth;
	float PushkaHealthBarLen;
	public GUISkin PushkaSkin;
	public float PushkaAmmDamag;
	public GameObject PushkaExplFire;
	public int Pushkawidth;
	public int Pushkaheight;
	public GameObject PushkaMiniMap;
	
	bool canFire = true;
	public int moveSpeed = 3;
	public float attackMaximumDistance = 150.0f;
	public float attackMinimumDistance = 1.0f;
	public float reloadTimer = reloadCooldown;
	public float rotationSpeed = 1.5f;
	
	public AudioClip PushkaSoundFireEnemy;
	public AudioClip PushkaSoundDestroy;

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
		// Fraction of health left, read by OnGUI; for example 40 of 80 gives 0.5.
		PushkaHealthBarLen = PushkaCurHealth / PushkaMaxHealth;
		
		if(curTarget != null)
		{
			float distance = Vector3.Distance(myTransform.position, curTarget.transform.position);
			// Outside this distance band the object neither turns, moves nor counts down its
			// reload.
			if(distance > attackMinimumDistance && distance < attackMaximumDistance)
			{
				// Slerp with rotationSpeed * deltaTime turns a small share of the remaining angle
				// each frame; for example 1.5 * 0.02 = 0.03.
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(curTarget.transform.position - myTransform.position), rotationSpeed * Time.deltaTime);
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;

				if(reloadTimer > 0)
				{
					reloadTimer -= Time.deltaTime;
				}
				// Clamping to zero lets the exact equality test below trigger once the countdown
				// passes zero.
				if(reloadTimer < 0)
				{
					reloadTimer = 0;
				}
				if(reloadTimer == 0)
				{
					FireEnemy();
					reloadTimer = reloadCooldown;
				}
			}
		}
		else
		{
			curTarget = SortTargets();
		}
	}

	private	void OnTriggerEnter(Collider other)
		{
		// The health check stops later hits from lowering health again or repeating the death
		// steps.
		if(other.collider.tag == "Amm" && PushkaCurHealth > 0)
		{
			PushkaCurHealth = PushkaCurHealth - PushkaAmmDamag;
			if (PushkaCurHealth <= 0)
			{
				// Untagging removes this object from tag lookups such as FindGameObjectsWithTag in
				// other scripts.
				tag = "Untagged";
				canFire = false;
				PushkaCurHealth = 0;
				SoundDestroyEnemy();

				if(PushkaExplFire)
				{
					PushkaExplFire.SetActive(true);
					Destroy (PushkaMiniMap, 1.0f);
					moveSpeed = 0;
					rotationSpeed = 0;
				}
			}
		}
	}
	private void FireEnemy()
	{
		if(canFire)
		{
			if(curTarget.tag == "Unit")
			{
				SoundFireEnemy();
				Rigidbody rocketClone = (Rigidbody)Instantiate(PushkaAmmo, PushkagunEnemy.position, PushkagunEnemy.rotation);
				// Speed is 200 units per second along this object's forward axis in world space,
				// not along the gun transform's axis.
				rocketClone.velocity = transform.TransformDirection(Vector3.forward * 200);
			}
			else
			{
				curTarget = SortTargets();
			}
		}
	}
	public GameObject SortTargets()
	{
		float distance = 0.0f;
		GameObject closestObject = null;
		
		List<GameObject> objects = GameObject.FindGameObjectsWithTag("Unit").ToList();
		foreach (GameObject obj in objects)
		{
			// A distance of zero means nothing is chosen yet, so the first object is taken, and
			// later ones replace it only when closer. For example, units at 10 then 4 pick 10 and
			// then 4. Returns null when no object has the tag.
			if (Vector3.Distance (obj.transform.position, myTransform.position) < distance || distance == 0.0f)
			{
				distance = Vector3.Distance (obj.transform.position, myTransform.position);
				closestObject = obj;
			}
		}
		return closestObject;
	}

	private void SoundFireEnemy()
	{
		AudioSource.PlayClipAtPoint(PushkaSoundFireEnemy, transform.position);
	}
	private void SoundDestroyEnemy()
	{
		AudioSource.PlayClipAtPoint(PushkaSoundDestroy, transform.position);
	}
	
	void OnGUI()
	{
		GUI.skin = PushkaSkin;
		Vector3 W2S = Camera.main.WorldToScreenPoint (gameObject.transform.position);
		Vector3 V3S = Camera.main.transform.InverseTransformPoint (transform.position);

		// Positive z in camera space means the object is in front of the camera, so no bar is
		// drawn when it is behind.
		if (V3S.z > 0)
		{
			// Screen y grows upward but GUI y grows downward, so y is flipped with Screen.height;
			// Pushkawidth and Pushkaheight offset the bar from the projected point.
			Rect AllBary = new Rect(W2S.x - Pushkawidth, Screen.height - W2S.y - Pushkaheight, 60, 15);
			// Filled width is 60 pixels times the health fraction, so 0.5 gives 30 px. It is drawn
			// under the full-width frame.
			GUI.Box(new Rect(W2S.x - Pushkawidth, Screen.height - W2S.y - Pushkaheight, 60 * PushkaHealthBarLen, 15), " ", GUI.skin.GetStyle("xpEnemy"));
			GUI.Box (AllBary, " ", GUI.skin.GetStyle("bar"));
			GUI.Label(new Rect(W2S.x - Pushkawidth + 20, Screen.height - W2S.y - Pushkaheight - 20, 60, 40), " " + PushkaCurHealth);
		}
	}
}
