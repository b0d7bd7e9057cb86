/*
 * Drives an enemy that targets the nearest object tagged "Transp". It follows that target and
 * shoots it every reloadCooldown seconds while the target is between attackMinimumDistance and
 * attackMaximumDistance. While it has a target, Update measures the distance to it and then picks
 * the nearest target again before moving, so the chase switches whenever another "Transp" object
 * becomes closer. Hits from "Amm" triggers lower health, and at zero the object is untagged, stops
 * firing, adds one to Core.Scoring and freezes with an explosion. When that score equals
 * CoreLavel, progress is stored in PlayerPrefs and scene 3 is loaded.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class L7EnemySkin : MonoBehaviour {
	public GameObject[] targets;
	public GameObject curTarget;
	private Transform myTransform;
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
	
	public L7MoveTank Core;
	/// <summary>
	/// Count on Core.Scoring that completes this level, and the value saved under "NextLavel".
	/// </summary>
	public int CoreLavel = 9;
	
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
		this.PushkaHealthBarLen = this.PushkaCurHealth / this.PushkaMaxHealth;
	
		if(this.curTarget != null)
		{
			// This distance is to the target held before the reselection below, while the turn and
			// move use the newly chosen target.
			float distance = Vector3.Distance(myTransform.position, this.curTarget.transform.position);
			this.curTarget = SortTargets();
			// The null check covers the case where no "Transp" object remains after reselection.
			if(this.curTarget != null && distance > this.attackMinimumDistance && distance < this.attackMaximumDistance)
			{
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(this.curTarget.transform.position - myTransform.position), this.rotationSpeed * Time.deltaTime);
				myTransform.position += myTransform.forward * this.moveSpeed * Time.deltaTime;

				if(this.reloadTimer > 0)
				{
					this.reloadTimer -= Time.deltaTime;
				}
				if(this.reloadTimer < 0)
				{
					this.reloadTimer = 0;
				}
				// Because the timer is clamped to zero above, this runs on the first frame the
				// countdown is used up, and the timer then restarts at 2.5 seconds.
				if(this.reloadTimer == 0)
				{
					this.FireEnemy();
					this.reloadTimer = reloadCooldown;
				}
			}
		}
		else
		{
			this.curTarget = SortTargets();
		}
	}

	private	void OnTriggerEnter(Collider other)
		{
		if(other.collider.tag == "Amm" && this.PushkaCurHealth > 0)
		{
			this.PushkaCurHealth = this.PushkaCurHealth - this.PushkaAmmDamag;
			if (this.PushkaCurHealth <= 0)
			{
				this.tag = "Untagged";
				this.canFire = false;
				this.PushkaCurHealth = 0;
				this.SoundDestroyEnemy();
				// Score goes up before the level check below, so the kill that brings it to
				// CoreLavel triggers the scene load.
				this.CoreDesrtoyEnemy();
				
				if(this.PushkaExplFire)
				{
					// This check sits inside the PushkaExplFire test, so it runs only when an
					// explosion object is assigned.
					if (this.Core.Scoring == this.CoreLavel)
					{
						if (PlayerPrefs.GetInt("NextLavel") < this.CoreLavel)
						{
							PlayerPrefs.SetInt("NextLavel", this.CoreLavel);
						}
						Application.LoadLevel(3);
					}
					this.PushkaExplFire.SetActive(true);
					Destroy (this.PushkaMiniMap, 1.0f);
					this.moveSpeed = 0;
					this.rotationSpeed = 0;
				}
			}
		}
	}
	private void FireEnemy()
	{
		if(this.canFire)
		{
			if(this.curTarget.tag == "Transp")
			{
				this.SoundFireEnemy();
				Rigidbody rocketClone = (Rigidbody)Instantiate(this.PushkaAmmo, this.PushkagunEnemy.position, this.PushkagunEnemy.rotation);
				// Projectile speed here is 150 units per second along this object's forward axis
				// in world space.
				rocketClone.velocity = transform.TransformDirection(Vector3.forward * 150);
			}
			else
			{
				this.curTarget = SortTargets();
			}
		}
	}
	public GameObject SortTargets()
	{
		float distance = 0.0f;
		GameObject closestObject = null;
		
		List<GameObject> objects = GameObject.FindGameObjectsWithTag("Transp").ToList();
		foreach (GameObject obj in objects)
		{
			// Zero distance marks that nothing is chosen yet; after that, only a strictly closer
			// object replaces the current pick.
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
	private void CoreDesrtoyEnemy()
	{
		Core.Scoring++;
	}
	void OnGUI()
	{
		GUI.skin = PushkaSkin;
		Vector3 W2S = Camera.main.WorldToScreenPoint (gameObject.transform.position);
		Vector3 V3S = Camera.main.transform.InverseTransformPoint (transform.position);
		
		if (V3S.z > 0)
		{
			// Same layout as the other health bars: y is flipped for GUI space, and the filled
			// part is 60 pixels times the health fraction.
			Rect AllBary = new Rect(W2S.x - Pushkawidth, Screen.height - W2S.y - Pushkaheight, 60, 15);
			GUI.Box(new Rect(W2S.x - Pushkawidth, Screen.height - W2S.y - Pushkaheight, 60 * PushkaHealthBarLen, 15), " ", GUI.skin.GetStyle("xpEnemy"));
			GUI.Box (AllBary, " ", GUI.skin.GetStyle("bar"));
			GUI.Label(new Rect(W2S.x - Pushkawidth + 20, Screen.height - W2S.y - Pushkaheight - 20, 60, 40), " " + PushkaCurHealth);
		}
	}
}
