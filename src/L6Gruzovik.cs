using UnityEngine;

/// <summary>
/// Truck that drives at targetPlayer and stops 3 units away. Each destruction adds one to
/// CoreGruz.CoreTransp, and the third one loads scene 4.
/// </summary>
public class L6Gruzovik : MonoBehaviour      
{
    public int moveSpeed = 3; //скорость врага}
    public int rotationSpeed = 1; //скорость вращения}
    public int maxDistance = 3; //расстояние до игрока, при котором враг останавливается}

    public Transform targetPlayer; 
    private Transform myTransform; // Этот объект, то что надо двигать
    public float unitMaxHealth; //макс. здоровье юнита}
    public float unitCurHealth; //тек. здоровье юнита}
    public GameObject unitExplFire; // префаба огня танка.
    private float unitHealthBarLen; //длина шкалы здоровья юнита}
    public GUISkin unitSkin; // GUI юнита.
    public float unitAmmDamag; //урон от снаряда}
	public int unitwidth;//ширина шкалы здоровья }
	public int unitheight;//высота шкалы здоровья}
	public GameObject unitMiniMap; // Мини карта танка.
	public L6MoveTank CoreGruz;
    public L6MoveTank PlayerCurHealth; // Для проверки жизни "Игрока".
    public AudioClip EnemyDestroy; // Звук взрыва.

    void Awake ()
    {
		myTransform = transform; // "Кэширование" трансформа объекта
    } 
    
    /// <summary>
    /// targetPlayer is never looked up, so it must be assigned in the Inspector.
    /// </summary>
    void Start ()  // Страт!
    {
   		unitExplFire.SetActive (false);
    }
    
    void Update () // Всякие другие функции запускаем.
    {
		unitHealthBarLen = unitCurHealth / unitMaxHealth;
     	MoveToPlayer (); // драг.
    }

    void OnTriggerEnter (Collider other) // Урон юниту.
    {
        // The health test keeps a wreck from being counted twice.
        if (other.collider.tag == "Amm" && unitCurHealth > 0){
            unitCurHealth -= unitAmmDamag;
            if (unitCurHealth <= 0){
                unitCurHealth = 0;
                SoundDestroyEnemy();
                CoreDesrtoyEnemy ();
				print(CoreGruz.CoreTransp);
				// This is exact equality on the shared counter: only the third destroyed truck
				// loads the scene.
				if (CoreGruz.CoreTransp == 3){
                    Application.LoadLevel(4); // ну тут и так все понятно.
                }
                if (unitExplFire){
					// This runs only when unitExplFire is set. Without the "Transp" tag,
					// L6EnemySkin stops shooting at the wreck and picks another truck.
					tag = "Untagged";
                    unitExplFire.SetActive (true);     //включаем огонь.
               		Object.Destroy (unitMiniMap, 1.0F);  // удаляем мини карту объекта.
					moveSpeed = 0; 	//скорость врага}
					rotationSpeed = 0; //скорость вращения}
            	}
            }
        }
    }
    
    void MoveToPlayer () // FRAG
    {
        // The truck stands still once the player's health reaches 0.
        if (PlayerCurHealth.myCurHealth > 0){
	myTransform.rotation = Quaternion.Slerp(myTransform.rotation, 
	                                        Quaternion.LookRotation(targetPlayer.position - myTransform.position), 
			            rotationSpeed * Time.deltaTime); {
			// maxDistance keeps its field or Inspector value, 3 by default, because Start does not
			// override it.
			if (Vector3.Distance(targetPlayer.position,myTransform.position)>=maxDistance && unitCurHealth > 0){
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
			}}}
    }
    
    void CoreDesrtoyEnemy (){
       	CoreGruz.CoreTransp += 1;
    }
    
    void SoundDestroyEnemy(){
       	AudioSource.PlayClipAtPoint(EnemyDestroy, transform.position);
	}	

    void OnGUI() // Шкала здоровья Юнита с цифрами.
	{
		GUI.skin =  unitSkin; 
		
		Vector3 wts = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		Vector3 localPos = Camera.main.transform.InverseTransformPoint(transform.position);		
		// The bar is drawn only in front of the camera. GUI y starts at the top, hence
		// Screen.height - wts.y.
		if (localPos.z > 0) { 
			Rect r = new Rect(wts.x - unitwidth, Screen.height - wts.y - unitheight, 60, 15); 
			GUI.Box(new Rect(wts.x - unitwidth, Screen.height - wts.y - unitheight, 60 * unitHealthBarLen, 15), " ", GUI.skin.GetStyle("xpEnemy")); 
			GUI.Box(r, " ", GUI.skin.GetStyle("bar")); 
			GUI.Label(new Rect(wts.x - unitwidth + 20, Screen.height - wts.y - unitheight - 20, 60, 40), " " + unitCurHealth);
		} 
	}
}
