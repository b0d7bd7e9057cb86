/*
 * Drives a hostile gun unit that hunts the nearest object tagged "Transp". Each frame, Update
 * picks the target again through SortTargets and, while that target is inside the distance window,
 * turns and drives toward it. It also counts reloadTimer down so that FireEnemy launches a shell
 * every reloadCooldown seconds. OnTriggerEnter takes damage from "Amm" colliders; at zero health
 * it stops fire, adds a point to the shared L8MoveTank score and may save progress and change
 * scene. OnGUI draws a health bar from the fraction that Update computes.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class L8EnemySkin : MonoBehaviour
{
	public GameObject[] targets;
	public GameObject curTarget;
	public int moveSpeed = 3;
	public float attackMaximumDistance = 150;
	public float attackMinimumDistance = 1;
	/// <summary>
	/// The timer starts at the full cooldown, so the first shot comes after 2.5 s of time spent in
	/// range.
	/// </summary>
	public float reloadTimer = reloadCooldown;
	public const float reloadCooldown = 2.5f;
	public float rotationSpeed = 1.5f;
	private Transform myTransform;
	// двигатели для пушки
	public float PushkaMaxHealth;					// максимально здоровья пушки
	public float PushkaCurHealth;					// текущая зжоровье пушки
	float PushkaHealthBarLen ;					// длина полосы здоровья пушки
	public GUISkin PushkaSkin;						// текстура полосы
	public float PushkaAmmDamag;					// урон пушки
	public GameObject PushkaExplFire;				// эффект частиц фантомного огня
	public int Pushkawidth;							// смещение полосы здоровья по ширине
	public int Pushkaheight;						// смещение полосы здоровья по высоте
	public GameObject PushkaMiniMap;				// миникарта
	public L8MoveTank Core;							// очки
	public AudioClip PushkaSoundFireEnemy;			// звук выстрела пушки
	public AudioClip PushkaSoundDestroy;			// Звук разрушения пушки
	public Rigidbody PushkaAmmo;					// префаб снаряда пушки
	public Transform PushkagunEnemy;				// дуло пушки
	public RaycastHit Hit;							// луч обнаружения противника
	/// <summary>
	/// This is the score at which destroying this unit ends the level; it is compared for equality
	/// with Core.Scoring after this kill's point has been added.
	/// </summary>
	public int CoreLavel = 10;                      // уровень очков

	/// <summary>
	/// This is cleared on destruction, and FireEnemy checks it, so a destroyed unit launches no
	/// more shells.
	/// </summary>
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
		// This is the fraction of health left; for example, 30 of 120 gives 0.25, which OnGUI
		// turns into a 15-pixel bar.
		PushkaHealthBarLen = (PushkaCurHealth / PushkaMaxHealth);
	
		if (curTarget != null)
		{
			float dist = Vector3.Distance(myTransform.position, curTarget.transform.position);
					
			// The target is replaced every frame by the nearest "Transp" object and may be null
			// when none remain; the distance above was measured to the previous target.
			curTarget = SortTargets();
			
			if (curTarget != null && attackMinimumDistance < dist && dist < attackMaximumDistance)
			{
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(curTarget.transform.position - myTransform.position), rotationSpeed * Time.deltaTime);
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;


				if (reloadTimer > 0)
				{
					reloadTimer -= Time.deltaTime;	
				}
				
				// The countdown only runs while a target is in range, and the clamp lets the
				// equality test below succeed. For example, a timer of 0.01 with deltaTime 0.02
				// becomes -0.01, is clamped to 0, fires this same frame and resets to 2.5.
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
			// Hits are ignored once health is 0, so the destruction steps run only once.
			if (PushkaCurHealth > 0)
			{
				PushkaCurHealth = PushkaCurHealth - PushkaAmmDamag;
				if (PushkaCurHealth<=0)
				{
					// Untagging takes the unit out of any FindGameObjectsWithTag search for its
					// former tag.
					tag = "Untagged";
					canFire = false;
					PushkaCurHealth = 0;
					SoundDestroyEnemy();
					CoreDesrtoyEnemy();
					
					//	 отображение эффекта горения модели
										
					if (PushkaExplFire)
					{
						// Core.Scoring already includes this kill here. The saved "NextLavel"
						// value only ever rises, and then scene index 3 is loaded.
						if (Core.Scoring==CoreLavel)
						{
							if(PlayerPrefs.GetInt("NextLavel") < CoreLavel)
							{
								PlayerPrefs.SetInt("NextLavel", CoreLavel);
							}
							
							Application.LoadLevel(3);
						}
						 
						
						PushkaExplFire.SetActive(true);
					
						// The minimap marker is removed after a 1-second delay; zero speeds keep
						// Update running but freeze movement.
						Destroy(PushkaMiniMap, 1);						// удаление миникарты	
						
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
			// The unit shoots only while its target still carries the "Transp" tag; otherwise it
			// picks a new target and waits a full reload.
			if (curTarget.tag == "Transp")
			{
				SoundFireEnemy();

				Rigidbody instantiatedAmmo =  Instantiate(PushkaAmmo, PushkagunEnemy.position, PushkagunEnemy.rotation) as Rigidbody;
				// The shell speed is 150 units per second along this unit's forward axis, not the
				// muzzle's axis.
				instantiatedAmmo.velocity = transform.TransformDirection(Vector3.forward * 150f);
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
		// A dist of 0 marks that no candidate is held yet, so the first item always wins and later
		// items replace it only when strictly closer. For example, objects at 10, 4 and 7 return
		// the one at 4, and no tagged objects returns null.
		float dist = 0;
		GameObject target = null;
		
		List<GameObject> array = GameObject.FindGameObjectsWithTag("Transp").ToList();
		
		foreach (var item in array)
		{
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
	
	void CoreDesrtoyEnemy()
	{
		// This raises the score shared on L8MoveTank, which OnTriggerEnter then compares with
		// CoreLavel.
		Core.Scoring = Core.Scoring + 1;
	}
	
	void OnGUI()
	{
		
		//	 графическое оформление xp	
		GUI.skin = PushkaSkin;
	
		// WorldToScreenPoint also projects points behind the camera, which is why the z check
		// below decides whether to draw.
		Vector3 point = Camera.main.WorldToScreenPoint(gameObject.transform.position);

		// конвертирование глобальных позиций в локальные
		var localPos = Camera.main.transform.InverseTransformPoint(transform.position);

		// обработка объектов, попадающих в поле зрения
		if (localPos.z > 0)															// если объект перед камерой
		{
				
			// Screen y grows upward while GUI y grows downward, hence Screen.height - point.y; the
			// offsets shift the 60x15 bar away from the projected point.
			Rect rt = new Rect(point.x - Pushkawidth, Screen.height - point.y - Pushkaheight, 60f, 15f);

			// The filled part, scaled by the health fraction, is drawn first and the full-width
			// frame over it; the label sits 20 px higher.
			GUI.Box( new Rect(point.x - Pushkawidth, Screen.height - point.y - Pushkaheight, (60f * PushkaHealthBarLen), 15f), " ", GUI.skin.GetStyle("xpEnemy"));
			GUI.Box(rt, " ", GUI.skin.GetStyle("bar"));

			GUI.Label (new Rect(point.x - Pushkawidth + 20f, Screen.height - point.y - Pushkaheight - 20f, 60f, 40f), " " + PushkaCurHealth);
		}
	}
}
