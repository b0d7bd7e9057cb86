/*
 * Aims a fixed turret at the nearest object tagged "Unit", fires a projectile each reload period
 * while that target is in range, and draws a health bar over the turret. Update calls SortTargets
 * when no target is held, then turns toward the target and runs the reload timer. FireEnemy picks
 * a new target when the held one has lost its "Unit" tag, as L5UnitSkin objects do when they die.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class L5PushkaSkin : MonoBehaviour {
	public const float reloadCooldown = 2.5f;
	
	public GameObject[] targets;
	public GameObject curTarget;

	
	Transform myTransform; // Этот объект, то что надо двигать
	public float attackMaximumDistance = 150.0f;
	public float attackMinimumDistance = 5.0f;
	public float reloadTimer = reloadCooldown;
	public float rotationSpeed = 1.5f;
	public float PushkaMaxHealth; //макс. здоровье пушки}
	public float PushkaCurHealth; //тек. здоровье пушки}
	private float PushkaHealthBarLen; //длина шкалы здоровья пушки}
	public GUISkin PushkaSkin; // GUI Пушки.
	public float PushkaAmmDamag; //урон от снаряда}
	public int Pushkawidth;//ширина шкалы здоровья}
	public int Pushkaheight;//высота шкалы здоровья}
	public AudioClip PushkaSoundFireEnemy; // Звук выстрела.
	public Rigidbody PushkaAmmo; // ПРефаб снаряда.
    public Transform PushkagunEnemy;// пушка танка.
    public RaycastHit Hit;
	void Awake () {
		myTransform = transform; // "Кэширование" трансформа объекта
	}
	void Update () {
		// Fraction of health left, e.g. 30 of 120 gives 0.25; OnGUI uses it to scale the bar fill.
		PushkaHealthBarLen = PushkaCurHealth / PushkaMaxHealth;

		if (curTarget != null){
			float distance = Vector3.Distance (myTransform.position, curTarget.transform.position);
			
			// Both bounds are exclusive; outside them the turret neither turns nor reloads, so the
			// timer pauses.
			if (attackMinimumDistance < distance && distance < attackMaximumDistance){
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, 
				                                        Quaternion.LookRotation(curTarget.transform.position - myTransform.position), 
				                                        rotationSpeed*Time.deltaTime);

				if (reloadTimer > 0){
					reloadTimer -= Time.deltaTime;
				}
				// Clamping lets the exact-zero test below succeed: 0.01 minus a 0.016 frame gives
				// -0.006, clamped to 0, so the shot fires and the timer resets to 2.5.
				if (reloadTimer < 0){
					reloadTimer = 0;
				}
				if (reloadTimer == 0){
					FireEnemy();
					reloadTimer = reloadCooldown;
				}
			}
		} else {
			curTarget = SortTargets();
		}
    }
   
    private void FireEnemy(){  // стреляем.
				if (curTarget.tag == "Unit"){
	        SoundFireEnemy();
			Rigidbody PushkaAmmo1 = Instantiate( PushkaAmmo, PushkagunEnemy.position, PushkagunEnemy.rotation) as Rigidbody;
				// Speed 200 along the turret's own forward axis, not the gun's.
				PushkaAmmo1.velocity = transform.TransformDirection(Vector3.forward * 200);	}
				else {
					curTarget = SortTargets ();
				}
		}

	public GameObject SortTargets(){
		float shortestDistance = 0;
		GameObject newTarget = null;
		
		List<GameObject> possibleTargets = GameObject.FindGameObjectsWithTag("Unit").ToList();
		
		foreach(GameObject target in possibleTargets) {
			// A zero shortestDistance means nothing is chosen yet, so the first candidate is
			// taken; with no tagged objects it returns null and Update searches again next frame.
			if (Vector3.Distance (target.transform.position, myTransform.position) < shortestDistance || shortestDistance == 0){
				shortestDistance = Vector3.Distance (target.transform.position, myTransform.position);
				newTarget = target;
			}
		}
		return newTarget;
	}
	    
	private void SoundFireEnemy(){
       	AudioSource.PlayClipAtPoint(PushkaSoundFireEnemy, transform.position);
	}	

    private void OnGUI()   // Шкала здоровья пушь с цифрами.
	{
		GUI.skin =  PushkaSkin; 
		
		Vector3 wts = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		Vector3 localPos = Camera.main.transform.InverseTransformPoint(transform.position);		
		// Positive z means the turret is in front of the camera.
		if (localPos.z > 0) { 
			// GUI y runs downward, hence Screen.height - wts.y.
			Rect r = new Rect(wts.x - Pushkawidth, Screen.height - wts.y - Pushkaheight, 60, 15); 
			GUI.Box(new Rect(wts.x - Pushkawidth, Screen.height - wts.y - Pushkaheight, 60 * PushkaHealthBarLen, 15), " ", GUI.skin.GetStyle("xpEnemy")); 
			GUI.Box(r, " ", GUI.skin.GetStyle("bar")); 
			GUI.Label(new Rect(wts.x - Pushkawidth + 20, Screen.height - wts.y - Pushkaheight - 20, 60, 40), " " + PushkaCurHealth);
		} 
	}
}
