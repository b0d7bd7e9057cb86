using UnityEngine;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Transport that drives toward the nearest object tagged "Unit", fires on a timer while in range
/// and draws a health bar. It adds nothing to the score.
/// </summary>
public class L8TranspSkin : MonoBehaviour
{
	public GameObject[] targets;
	public GameObject curTarget;
	public int moveSpeed = 3;
	public float attackMaximumDistance = 150;
	public float attackMinimumDistance = 1;
	public float reloadTimer = reloadCooldown;
	public const float reloadCooldown = 2.5f;
	public float rotationSpeed = 1.5f;
	private Transform myTransform;
	// двигатели для пушки
	public float PushkaMaxHealth;				// максимально здоровья пушки
	public float PushkaCurHealth;				// текущая зжоровье пушки
	float PushkaHealthBarLen ;					// длина полосы здоровья пушки
	public GUISkin PushkaSkin;					// текстура полосы
	public float PushkaAmmDamag;				// урон пушки
	public GameObject PushkaExplFire;			// эффект частиц фантомного огня
	public int Pushkawidth;						// смещение полосы здоровья по ширине
	public int Pushkaheight;					// смещение полосы здоровья по высоте
	public GameObject PushkaMiniMap;			// миникарта
	public AudioClip PushkaSoundFireEnemy;		// звук выстрела пушки
	public AudioClip PushkaSoundDestroy;		// Звук разрушения пушки
	public Rigidbody PushkaAmmo;				// префаб снаряда пушки
	public Transform PushkagunEnemy;			// дуло пушки
	public RaycastHit Hit;						// луч обнаружения противника

	private bool canFire = true;


	void Awake ()
	{
		myTransform = transform;
	}

	void Start ()
	{
		PushkaExplFire.SetActive(false);
	}

	void Update ()
	{
		// Fraction of health left that sets the fill width, 60 px at full health. PushkaMaxHealth
		// must not be zero.
		PushkaHealthBarLen = (PushkaCurHealth / PushkaMaxHealth);
	
		if (curTarget != null)
		{
			float dist = Vector3.Distance(myTransform.position, curTarget.transform.position);
					
			curTarget = SortTargets();
			
			// Range is exclusive at both ends, 1 < dist < 150, measured to the target held before
			// the re-pick above.
			if (curTarget != null && attackMinimumDistance < dist && dist < attackMaximumDistance)
			{
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(curTarget.transform.position - myTransform.position), rotationSpeed * Time.deltaTime);
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;


				// The timer is clamped to exactly zero so the equality test below can fire on the
				// frame it runs out.
				if (reloadTimer > 0)
				{
					reloadTimer -= Time.deltaTime;	
				}
				
				if (reloadTimer < 0)
				{
					reloadTimer = 0;	
				}
				
				
				if (reloadTimer == 0)
				{
					FireEnemy();
					// The timer resets even when FireEnemy skipped the shot.
					reloadTimer = reloadCooldown;
				}	
			}
		}
		else
		{
			curTarget = SortTargets();
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.collider.tag == "Amm")
		{
			// Hits after health reaches zero do nothing, so destruction runs once.
			if (PushkaCurHealth > 0)
			{
				PushkaCurHealth = PushkaCurHealth - PushkaAmmDamag;
				if (PushkaCurHealth<=0)
				{
					// Dropping the tag keeps this object out of later searches by tag.
					tag = "Untagged";
					// Stops FireEnemy from shooting once destroyed.
					canFire = false;
					PushkaCurHealth = 0;
					SoundDestroyEnemy();
					
					//	 отображение эффекта горения модели
										
					if (PushkaExplFire)
					{
						PushkaExplFire.SetActive(true);
					
						Destroy(PushkaMiniMap, 1);						// удаление миникарты	
						
						// Zero speeds freeze the wreck, though Update keeps running.
						moveSpeed = 0;									// двигатели пушки
						rotationSpeed = 0f;
					}
			
				}
			}
		}
	}
	

	// метод FireEnemy, запретить ведение огне после уничтожения
	void FireEnemy()
	{
		if (canFire)
		{
			if (curTarget.tag == "Unit")
			{
				SoundFireEnemy();

				Rigidbody instantiatedAmmo =  Instantiate(PushkaAmmo, PushkagunEnemy.position, PushkagunEnemy.rotation) as Rigidbody;
				// The shell flies at 200 along this object's forward axis, not the muzzle's.
				instantiatedAmmo.velocity = transform.TransformDirection(Vector3.forward * 200f);
			}
			else
			{
				curTarget = SortTargets();
			}
		}
	}
	
	// метод для перехоаа на другую цель после уничтожения
	public GameObject SortTargets()
	{
		float dist = 0;
		GameObject target = null;
		
		List<GameObject> array = GameObject.FindGameObjectsWithTag("Unit").ToList();
		
		foreach (var item in array)
		{
			// A dist of 0 means nothing is chosen yet, so the first candidate is always taken.
			// Returns null when no object has the tag.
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
	
	void SoundDestroyEnemy()
	{
		AudioSource.PlayClipAtPoint(PushkaSoundDestroy, transform.position);	// Звук разрушения
	}
	
	void OnGUI()
	{
		
		//	 графическое оформление xp	
		GUI.skin = PushkaSkin;
	
		Vector3 point = Camera.main.WorldToScreenPoint(gameObject.transform.position);

		// конвертирование глобальных позиций в локальные
		var localPos = Camera.main.transform.InverseTransformPoint(transform.position);

		// обработка объектов, попадающих в поле зрения
		if (localPos.z > 0)															// если объект перед камерой
		{
				
			Rect rt = new Rect(point.x - Pushkawidth, Screen.height - point.y - Pushkaheight, 60f, 15f);

			// The fill is drawn first and the frame over it, both 15 px high.
			GUI.Box( new Rect(point.x - Pushkawidth, Screen.height - point.y - Pushkaheight, (60f * PushkaHealthBarLen), 15f), " ", GUI.skin.GetStyle("xpEnemy"));
			GUI.Box(rt, " ", GUI.skin.GetStyle("bar"));

			GUI.Label (new Rect(point.x - Pushkawidth + 20f, Screen.height - point.y - Pushkaheight - 20f, 60f, 40f), " " + PushkaCurHealth);
		}
	}
}
