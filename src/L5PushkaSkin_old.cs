using UnityEngine;

/// <summary>
/// Turret aimed at the first object found with the "Unit" tag. It fires every 3 s while StataUnit1
/// still has health above 0.
/// </summary>
public class L5PushkaSkin_old : MonoBehaviour  
{
    private Transform myTransform; // Этот объект, то что надо двигать

    public int moveSpeed; //скорость врага}
    public int maxDistance; //расстояние до игрока, при котором враг останавливается}
    
    private Transform targetUnit; //сам цель - игрок или объект}
    public float PushkaMaxHealth; //макс. здоровье пушки}
    public float PushkaCurHealth; //тек. здоровье пушки}
    private float PushkaHealthBarLen; //длина шкалы здоровья пушки}
    public GUISkin PushkaSkin; // GUI Пушки.
    public float PushkaAmmDamag; //урон от снаряда}
	public int Pushkawidth;//ширина шкалы здоровья}
	public int Pushkaheight;//высота шкалы здоровья}
	public GameObject PushkaMiniMap; // мини карта пушки.
	public AudioClip PushkaSoundFireEnemy; // Звук выстрела.
	public Rigidbody PushkaAmmo; // ПРефаб снаряда.
	public float coolDown;// Задержка выстрела.
	public Transform PushkagunEnemy;// пушка танка.
    public L5UnitSkin StataUnit1;// для проверки жизни танка
    public int rotationSpeed = 1; //скорость вращения}

    void Awake ()
    {
		myTransform = transform; // "Кэширование" трансформа объекта
    } 
    
    void Start ()  // Страт!
    {
		// This overrides any Inspector value, so the first shot comes 3 s after Start.
		coolDown = 3;

		GameObject go = GameObject.FindGameObjectWithTag ("Unit");   // ищет объект в сцене с меткой Unit.
		// FindGameObjectWithTag returns null when nothing carries the tag, and go.transform then
		// throws.
		targetUnit = go.transform;														// поэтому метка обязательна.

		// This replaces the Inspector value.
		maxDistance = 5; //магич. число. изменить при необходимости}
    }
    
    void Update () // Всякие другие функции запускаем.
    {
		
		PushkaHealthBarLen = PushkaCurHealth / PushkaMaxHealth;
     	MoveToPlayer (); // драг.
		
		coolDown -= Time.deltaTime;

		// The timer keeps counting below 0 until a shot, so a dead unit does not leave a stored-up
		// burst.
		if (coolDown <= 0 && StataUnit1.unitCurHealth > 0){ // если перезарядка кулдауна = 0, то стрелять
			coolDown = 3;
			FireEnemy();
		}
    }
    
	private void MoveToPlayer(){ // FRAG
        // At 0 health the turret stops turning here and stops shooting in FireEnemy.
        if (PushkaCurHealth > 0){

	myTransform.rotation = Quaternion.Slerp(myTransform.rotation, 
	                                        Quaternion.LookRotation(targetUnit.position - myTransform.position), 
			            rotationSpeed * Time.deltaTime);
    }
    }

    private void FireEnemy(){  // стреляем.
		if (PushkaCurHealth > 0){
	        SoundFireEnemy();	
			Rigidbody PushkaAmmo1 = Instantiate( PushkaAmmo, PushkagunEnemy.position, PushkagunEnemy.rotation) as Rigidbody;
			// The shell flies at 100 along this turret's forward, not the gun's.
			PushkaAmmo1.velocity = transform.TransformDirection(Vector3.forward * 100);
		}
    }
	    
	private void SoundFireEnemy(){
       	AudioSource.PlayClipAtPoint(PushkaSoundFireEnemy, transform.position);
	}	

    private void OnGUI()   // Шкала здоровья пушь с цифрами.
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
