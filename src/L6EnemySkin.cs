using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Moving enemy that hunts the nearest object tagged "Transp". It turns toward the target, drives
/// at it and fires while it is more than 1 and less than 150 units away.
/// </summary>
public class L6EnemySkin : MonoBehaviour {
	public const float reloadCooldown = 2.5f;
	public int moveSpeed = 3; //скорость врага}
	
	public GameObject[] targets;
	public GameObject curTarget;

	
	Transform myTransform; // Этот объект, то что надо двигать
	public float attackMaximumDistance = 150.0f;
	public float attackMinimumDistance = 1.0f;
	public float reloadTimer = reloadCooldown;
	public float rotationSpeed = 1.5f;
	public float PushkaMaxHealth; //макс. здоровье пушки}
	public float PushkaCurHealth; //тек. здоровье пушки}
	private float PushkaHealthBarLen; //длина шкалы здоровья пушки}
	public GUISkin PushkaSkin; // GUI Пушки.
	public float PushkaAmmDamag; //урон от снаряда}
	public GameObject PushkaExplFire; // префаба огня танка.
	public int Pushkawidth;//ширина шкалы здоровья}
	public int Pushkaheight;//высота шкалы здоровья}
	public GameObject PushkaMiniMap; // мини карта пушки.
	public L6MoveTank Core;
	public AudioClip PushkaSoundFireEnemy; // Звук выстрела.
	public AudioClip PushkaSoundDestroy; // Звук взрыва.
	public Rigidbody PushkaAmmo; // ПРефаб снаряда.
    public Transform PushkagunEnemy;// пушка танка.
    public RaycastHit Hit;
	public int CoreLavel = 8;
	private bool canFire = true;

	void Awake () {
		myTransform = transform; // "Кэширование" трансформа объекта
	}

	void Start () {
		PushkaExplFire.SetActive (false);
	}

	void Update () {
		PushkaHealthBarLen = PushkaCurHealth / PushkaMaxHealth;

		if (curTarget != null){
			float distance = Vector3.Distance (myTransform.position, curTarget.transform.position);
			
			if (attackMinimumDistance < distance && distance < attackMaximumDistance){
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, 
				                                        Quaternion.LookRotation(curTarget.transform.position - myTransform.position), 
				                                        rotationSpeed*Time.deltaTime);
				// It drives along its own forward while turning, so it closes in and halts inside
				// 1 unit or beyond 150.
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
				// The reload only counts down while in range. The clamp makes the zero test exact,
				// and after a shot the timer restarts at 2.5 s.
				if (reloadTimer > 0){
					reloadTimer -= Time.deltaTime;
				}
				if (reloadTimer < 0){
					reloadTimer = 0;
				}
				if (reloadTimer == 0){
					FireEnemy();
					reloadTimer = reloadCooldown;
				}
			}
		} else {
			// This gives null when no "Transp" object exists, so the search repeats each frame.
			curTarget = SortTargets();
		}
	}
	
    void OnTriggerEnter (Collider other){ // урон юниту.
        if (other.collider.tag == "Amm" && PushkaCurHealth > 0){
            PushkaCurHealth -= PushkaAmmDamag;
            if (PushkaCurHealth <= 0){
				tag = "Untagged";
				// Update still aims and counts the reload after death, so this flag is what keeps
				// FireEnemy from shooting.
				canFire = false;
                PushkaCurHealth = 0;
                SoundDestroyEnemy();
                Core.Scoring += 1;
                if (PushkaExplFire){

					// Scoring is raised before this check, so the kill that brings it to CoreLavel
					// 8 unlocks the level and loads scene 3. This runs only when PushkaExplFire is set.
					if (Core.Scoring == CoreLavel ){ // проверка на уровень.
						// The stored level only ever goes up here.
						if (PlayerPrefs.GetInt("NextLavel") < CoreLavel){
							PlayerPrefs.SetInt("NextLavel", CoreLavel);
						}
						Application.LoadLevel(3); // ну тут и так все понятно.
					}
                	PushkaExplFire.SetActive (true);
               		Object.Destroy (PushkaMiniMap, 1.0F);
					moveSpeed = 0; 	//скорость врага}
					rotationSpeed = 0; //скорость вращения}
            	}
            }
        }
    }
    
    private void FireEnemy(){  // стреляем.
		if (canFire){//если кран еще жив, то стрелять.
				// A target whose tag has changed, such as a destroyed L6Gruzovik, is swapped for
				// the nearest "Transp" instead of being shot.
				if (curTarget.tag == "Transp"){
					SoundFireEnemy();
					Rigidbody PushkaAmmo1 = Instantiate(PushkaAmmo, PushkagunEnemy.position, PushkagunEnemy.rotation) as Rigidbody;
					// The shell flies at 100 along this enemy's forward.
					PushkaAmmo1.velocity = transform.TransformDirection(Vector3.forward * 100);
				} else {
					curTarget = SortTargets ();
				}
		}
	}
	
	public GameObject SortTargets(){
		float shortestDistance = 0;
		GameObject newTarget = null;
		
		List<GameObject> possibleTargets = GameObject.FindGameObjectsWithTag("Transp").ToList();
		
		foreach(GameObject target in possibleTargets) {
			// A shortestDistance of 0 means nothing is picked yet, so the first tagged object is
			// always taken.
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
    
    void SoundDestroyEnemy(){
       	AudioSource.PlayClipAtPoint(PushkaSoundDestroy, transform.position);
	}	

    void OnGUI()   // Шкала здоровья пушь с цифрами.
	{
		GUI.skin =  PushkaSkin; 
		
		Vector3 wts = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		Vector3 localPos = Camera.main.transform.InverseTransformPoint(transform.position);		
		// The bar is drawn only in front of the camera. GUI y starts at the top, hence
		// Screen.height - wts.y.
		if (localPos.z > 0) { 
			Rect r = new Rect(wts.x - Pushkawidth, Screen.height - wts.y - Pushkaheight, 60, 15); 
			GUI.Box(new Rect(wts.x - Pushkawidth, Screen.height - wts.y - Pushkaheight, 60 * PushkaHealthBarLen, 15), " ", GUI.skin.GetStyle("xpEnemy")); 
			GUI.Box(r, " ", GUI.skin.GetStyle("bar")); 
			GUI.Label(new Rect(wts.x - Pushkawidth + 20, Screen.height - wts.y - Pushkaheight - 20, 60, 40), " " + PushkaCurHealth);
		} 
	}
}
