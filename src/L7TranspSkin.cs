/*
 * Moves an enemy toward the nearest object tagged "Unit" and fires a projectile every
 * reloadCooldown seconds while that object lies between the minimum and maximum attack distances.
 * Update re-picks the target through SortTargets each frame, drives the reload timer and calls
 * FireEnemy. OnTriggerEnter lowers health and, at zero, stops firing and movement. OnGUI draws the
 * health bar from the ratio that Update stores.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
 
public class L7TranspSkin: MonoBehaviour
{
	public GameObject[] targets;
	public GameObject curTarget;
	public const float reloadCooldown = 2.5f;
	public int moveSpeed = 3;
	public float attackMaximumDistance = 150.0f;
	public float attackMinimumDistance = 1.0f;
	public float reloadTimer = reloadCooldown;
	public float rotationSpeed = 1.5f;
	bool canFire = true;
	Transform myTransform;
	public float PushkaMaxHealth;
	public float PushkaCurHealth;
	float PushkaHealthBarLen;
	public GUISkin PushkaSkin;
	public float PushkaAmmDamag;
	public GameObject PushkaExplFire;
	public int Pushkawidth;
	public int Pushkaheight;
	public GameObject PushkaMiniMap;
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
		PushkaExplFire.SetActive (false);
	}
	void Update()
	{
		PushkaHealthBarLen = PushkaCurHealth / PushkaMaxHealth;
		
if(curTarget != null)
		{
			// The distance is measured to the target held from the previous frame, before
			// SortTargets may swap it.
			var distance = Vector3.Distance(myTransform.position, curTarget.transform.position);
			curTarget=SortTargets();
				if(curTarget != null && attackMinimumDistance < distance && distance < attackMaximumDistance )
				{
					myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(curTarget.transform.position - myTransform.position), rotationSpeed*Time.deltaTime);
					myTransform.position += myTransform.forward*moveSpeed*Time.deltaTime;
					// The timer only counts down while a target is in range. Clamping a negative
					// value to exactly 0 lets the equality test below fire once: with 0.01 left, a
					// 0.016 frame gives 0, then a shot, then a reset to 2.5.
					if(reloadTimer > 0) reloadTimer -= Time.deltaTime; 

					if(reloadTimer < 0) reloadTimer = 0;

					if(reloadTimer == 0){
						FireEnemy();
						reloadTimer = reloadCooldown;
}
}
}
		else
		curTarget=SortTargets();
	}
	void OnTriggerEnter(Collider other)
	{	
		if(other.collider.tag == "Amm"&&PushkaCurHealth>0)
		{
			PushkaCurHealth = PushkaCurHealth- PushkaAmmDamag;
			if (PushkaCurHealth <= 0) 
			{
			    tag = "Untagged";
				// FireEnemy checks canFire, so a destroyed unit stops shooting even though Update
				// keeps running.
				canFire = false;
				PushkaCurHealth = 0;
				SoundDestroyEnemy();
				if (PushkaExplFire) 
				{
				
					PushkaExplFire.SetActive (true);
					Destroy (PushkaMiniMap,1);
					moveSpeed = 0;
					rotationSpeed =0;
			
				}
			}
		}
		
	}
	void FireEnemy()
	{
		if(canFire){
		if (curTarget.tag =="Unit"){
			SoundFireEnemy();
			Rigidbody instantiatedPushkaAmm = Instantiate(PushkaAmmo, PushkagunEnemy.position, PushkagunEnemy.rotation) as Rigidbody;
			// The speed of 200 is applied along this object's forward axis, not along the
			// PushkagunEnemy transform the shot spawns from.
			instantiatedPushkaAmm.velocity = transform.TransformDirection(Vector3.forward * 200);
     		}
			else
		curTarget = SortTargets ();
		}
	}

 public GameObject SortTargets(){
		// A nearestDistance of 0 marks that nothing has been chosen yet, so the first object is
		// always taken. With no "Unit" objects the method returns null, and Update then skips
		// movement and firing.
		float nearestDistance = 0;
		GameObject potentialTarget = null;
		var PushkaenemyUnits = GameObject.FindGameObjectsWithTag("Unit");
List < GameObject > targets = PushkaenemyUnits.ToList < GameObject > ();
	
		foreach(GameObject potentialTargetObject in targets){
			if(Vector3.Distance(potentialTargetObject.transform.position, myTransform.position) < nearestDistance || nearestDistance == 0)
				{
				nearestDistance = Vector3.Distance(potentialTargetObject.transform.position, myTransform.position);
				potentialTarget = potentialTargetObject;
				}
	}
		return potentialTarget;
}	
	void SoundFireEnemy()
	{
		AudioSource.PlayClipAtPoint(PushkaSoundFireEnemy,transform.position);
	}
	void SoundDestroyEnemy()
	{
		AudioSource.PlayClipAtPoint(PushkaSoundDestroy,transform.position);
	}
   
   
	void OnGUI()
	{
	GUI.skin = PushkaSkin;
		Vector3 posi = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		
		Vector3 localpos = Camera.main.transform.InverseTransformPoint(transform.position);
		if (localpos.z>0)
		
		{
			Rect box1 = new Rect(posi.x - Pushkawidth, Screen.height - posi.y - Pushkaheight, 60, 15);
			GUI.Box(new Rect(posi.x - Pushkawidth, Screen.height - posi.y - Pushkaheight, 60 * PushkaHealthBarLen, 15), " ", GUI.skin.GetStyle("xpEnemy"));
			GUI.Box(box1, " ", GUI.skin.GetStyle("bar"));
			GUI.Label(new Rect(posi.x - Pushkawidth + 20, Screen.height - posi.y - Pushkaheight-20, 60, 40), " " + PushkaCurHealth);
		}
	}

}
