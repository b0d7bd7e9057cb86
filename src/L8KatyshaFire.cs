/*
 * Fires the rocket launcher of a unit at the nearest object tagged "Unit", while the unit's health
 * is kept on a separate L8KatyshaSkin component. Update picks the target through SortTargets,
 * derives a launch speed from the distance, and counts reloadTimer down while the target is within
 * range. When the timer reaches zero, FireEnemy launches a shell if cFire still has health left.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class L8KatyshaFire : MonoBehaviour
{
	public GameObject[] targets;
	public GameObject curTarget;
	public float attackForce;
	public float attackMaximumDistance = 150;
	public float attackMinimumDistance = 1;
	/// <summary>
	/// The first launch comes after 9.5 s of time in range, then every 8.5 s.
	/// </summary>
	public float reloadTimer = 9.5f;
	public const float reloadCooldown = 8.5f;
	public float attackAmmo = 10.0f;
	private Transform myTransform;
	public L8MoveTank Core;							// очки
	// двигатели для пушки
	public AudioClip PushkaSoundFireEnemy;			// звук выстрела пушки
	public Rigidbody PushkaAmmo;					// префаб снаряда пушки
	public Transform PushkagunEnemy;				// дуло пушки
	public RaycastHit Hit;							// луч обнаружения противника
	public L8KatyshaSkin cFire;						// передача текущего здоровья Катюши

	void Awake ()
	{
		myTransform = transform;
	}

	void Update ()
	{
		if (curTarget != null)
		{
			float dist = Vector3.Distance(myTransform.position, curTarget.transform.position);
			// Launch speed grows with the square root of distance: at dist 90 and attackAmmo 10
			// the root is 30, before the division. It is measured to the target held before the
			// retarget below.
			attackForce = Mathf.Sqrt(dist * attackAmmo) / Mathf.Sin(278);

			curTarget = SortTargets();
			if (curTarget != null && attackMinimumDistance < dist && dist < attackMaximumDistance)
			{
		
				if (reloadTimer > 0)
				{
					reloadTimer -= Time.deltaTime;	
				}
				
				if (reloadTimer < 0)
				{
					reloadTimer = 0;	
				}
				
				
				// This is reached through the clamp above, so the timer never needs to land
				// exactly on zero.
				if (reloadTimer == 0)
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

	// метод FireEnemy, запретить ведение огне после уничтожения
	void FireEnemy()
	{
		// Health lives on L8KatyshaSkin, which sets it to 0 on destruction, so this stops fire
		// without a local flag.
		if(cFire.PushkaCurHealth > 0)			// если пушка не уничтожена
		{
			if (curTarget.tag == "Unit")
			{
				SoundFireEnemy();

				Rigidbody instantiatedAmmo =  Instantiate(PushkaAmmo, PushkagunEnemy.position, PushkagunEnemy.rotation) as Rigidbody;
				instantiatedAmmo.velocity = transform.TransformDirection(Vector3.forward * attackForce);
			}
			else
			{
				curTarget = SortTargets();
			}
		}	
	}
	
	// метод для перехода на другую цель после уничтожения
	public GameObject SortTargets()
	{
		float dist = 0;
		GameObject target = null;
		
		List<GameObject> array = GameObject.FindGameObjectsWithTag("Unit").ToList();
		
		foreach (var item in array)
		{
			// As in the other scripts, dist 0 means no candidate yet, and only strictly closer
			// objects replace the one held.
			if (Vector3.Distance(item.transform.position, myTransform.position) < dist || dist == 0)
			{
				dist = Vector3.Distance(item.transform.position, myTransform.position);
				target = item;
			}
		}
		return target;
	}
	
	void SoundFireEnemy() 
	{
		AudioSource.PlayClipAtPoint(PushkaSoundFireEnemy, transform.position);	// Звук выстрела
	}

	void CoreDesrtoyEnemy()
	{
		Core.Scoring = Core.Scoring + 1;
	}
}
