using UnityEngine;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Body of the launcher: it drives toward the nearest object tagged "Unit", takes damage from "Amm"
/// triggers and draws a health bar. Firing lives in L8KatyshaFire, which reads PushkaCurHealth.
/// </summary>
public class L8KatyshaSkin : MonoBehaviour
{
	public GameObject[] targets;
	public GameObject curTarget;
	public int moveSpeed = 3;
	public float attackMaximumDistance = 200;
	public float attackMinimumDistance = 5;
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
	public AudioClip PushkaSoundDestroy;		// Звук разрушения пушки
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
		// Fraction of health left. For example, 50 of 200 gives a 15 px fill of the 60 px bar.
		// PushkaMaxHealth must not be zero.
		PushkaHealthBarLen = (PushkaCurHealth / PushkaMaxHealth);
	
		if (curTarget != null)
		{
			float dist = Vector3.Distance(myTransform.position, curTarget.transform.position);
						
			// Moves only while strictly between 5 and 200 units from the target.
			if (attackMinimumDistance < dist && dist < attackMaximumDistance)
			{
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(curTarget.transform.position - myTransform.position), rotationSpeed * Time.deltaTime);
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;

				// The target is re-picked only while in range. Out of range it stays fixed and
				// nothing moves.
				curTarget = SortTargets();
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
					tag = "Untagged";
					canFire = false;
					// Zero health also silences L8KatyshaFire, which checks this value before each
					// shot.
					PushkaCurHealth = 0;
					SoundDestroyEnemy();
					
					//	 отображение эффекта горения модели
										
					if (PushkaExplFire)
					{
						PushkaExplFire.SetActive(true);
					
						// The minimap marker is removed one second later.
						Destroy(PushkaMiniMap, 1);					// удаление миникарты	
						
						moveSpeed = 0;								// двигатели пушки
						rotationSpeed = 0f;
					}
			
				}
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

			GUI.Box( new Rect(point.x - Pushkawidth, Screen.height - point.y - Pushkaheight, (60f * PushkaHealthBarLen), 15f), " ", GUI.skin.GetStyle("xpEnemy"));
			GUI.Box(rt, " ", GUI.skin.GetStyle("bar"));

			GUI.Label (new Rect(point.x - Pushkawidth + 20f, Screen.height - point.y - Pushkaheight - 20f, 60f, 40f), " " + PushkaCurHealth);
		}
	}
}
