using UnityEngine;

/// <summary>
/// Same tank logic as L5UnitSkin, but it drives at the object tagged "Flag" and stops 5 units
/// short. Each kill adds to Core.Scoring, and the kill equal to CoreLavel unlocks that level and
/// loads scene 3.
/// </summary>
public class L5UnitSkinMet : MonoBehaviour      
{
    public int moveSpeed = 3; //скорость врага}
    public int rotationSpeed = 1; //скорость вращения}
    public int maxDistance = 1; //расстояние до игрока, при котором враг останавливается}

    public Transform targetPlayer; 
    private Transform myTransform; // Этот объект, то что надо двигать
    public float unitMaxHealth = 80; //макс. здоровье юнита}
    public float unitCurHealth = 80; //тек. здоровье юнита}
    public GameObject unitExplFire; // префаба огня танка.
    private float unitHealthBarLen; //длина шкалы здоровья юнита}
    public GUISkin unitSkin; // GUI юнита.
    public float unitAmmDamag = 25; //урон от снаряда}
	public int unitwidth;//ширина шкалы здоровья }
	public int unitheight = 50;//высота шкалы здоровья}
	public GameObject unitMiniMap; // Мини карта танка.
	public L5MoveTank Core;
    public L5MoveTank PlayerCurHealth; // Для проверки жизни "Игрока".
    public AudioClip EnemyDestroy; // Звук взрыва.
    public int CoreLavel = 7;

    void Awake ()
    {
		myTransform = transform; // "Кэширование" трансформа объекта
    } 
    
    void Start ()  // Страт!
    {
		GameObject go = GameObject.FindGameObjectWithTag ("Flag");   // ищет объект в сцене с меткой Flag.
		// With no "Flag" object, go is null and this line throws.
		targetPlayer = go.transform;														// поэтому метка обязательна.
   		unitExplFire.SetActive (false);

		// This replaces the field default of 1 and any Inspector value.
		maxDistance = 5; //магич. число. изменить при необходимости}
    }
    
    void Update () // Всякие другие функции запускаем.
    {
		unitHealthBarLen = unitCurHealth / unitMaxHealth;
     	MoveToPlayer (); // драг.
    }
    
    void OnTriggerEnter (Collider other) // Урон юниту.
    {      
        // The health test keeps the death steps from running again on later hits.
        if (other.collider.tag == "Amm" && unitCurHealth > 0){
            unitCurHealth -= unitAmmDamag;
            
            if (unitCurHealth <= 0){  // если юнит умер то объект с меткой становится не объекта таг и юнит прихряпывает их.
				// The wreck drops out of every tag search.
				tag = "Untagged";
				
                unitCurHealth = 0;

                SoundDestroyEnemy(); // включаем звук.

                // It counts before the check so the final kill is included.
                CoreDesrtoyEnemy ();

                // This is exact equality: with CoreLavel 7 only the seventh kill loads the scene.
                if (Core.Scoring == CoreLavel){ // проверка на уровень.
                    // The stored level only ever goes up here.
                    if (PlayerPrefs.GetInt("NextLavel") < CoreLavel){
                        PlayerPrefs.SetInt("NextLavel", CoreLavel);
                    }
                    Application.LoadLevel(3); // ну тут и так все понятно.
                }
            
                if (unitExplFire){
               		// This throws if no L5EnemyFire sits on this object or its children.
               		L5EnemyFire Fire1 = GetComponentInChildren<L5EnemyFire> (); // в префабе есть сценарий, который мы выключаем чтоы он не пугал нас стрельбой.
               		Fire1.active = false;
                    unitExplFire.SetActive (true);     //включаем огонь.
               		Object.Destroy (unitMiniMap, 1.0F);  // удаляем мини карту объекта.
					moveSpeed = 0; 	//скорость врага}
					// Zeroing rotationSpeed stops the Slerp; movement has already stopped at 0
					// health.
					rotationSpeed = 0; //скорость вращения}
            	}
            }
        }
    }
    
    void MoveToPlayer () // FRAG
    {
        // It freezes once the player's health reaches 0, even though it chases the flag.
        if (PlayerCurHealth.myCurHealth > 0){
	myTransform.rotation = Quaternion.Slerp(myTransform.rotation, 
	                                        Quaternion.LookRotation(targetPlayer.position - myTransform.position), 
			            rotationSpeed * Time.deltaTime); {
			// It moves along its own forward, curving toward the flag as it turns.
			if (Vector3.Distance(targetPlayer.position,myTransform.position)>=maxDistance && unitCurHealth > 0){
				myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
			}}}
    }
    
    void CoreDesrtoyEnemy (){
       	Core.Scoring += 1;
    }
    
    void SoundDestroyEnemy(){
       	AudioSource.PlayClipAtPoint(EnemyDestroy, transform.position);
	}	

    void OnGUI() // Шкала здоровья Юнита с цифрами.
	{
		GUI.skin =  unitSkin; 
		
		Vector3 wts = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		Vector3 localPos = Camera.main.transform.InverseTransformPoint(transform.position);		
		if (localPos.z > 0) { 
			Rect r = new Rect(wts.x - unitwidth, Screen.height - wts.y - unitheight, 60, 15); 
			GUI.Box(new Rect(wts.x - unitwidth, Screen.height - wts.y - unitheight, 60 * unitHealthBarLen, 15), " ", GUI.skin.GetStyle("xpEnemy")); 
			GUI.Box(r, " ", GUI.skin.GetStyle("bar")); 
			GUI.Label(new Rect(wts.x - unitwidth + 20, Screen.height - wts.y - unitheight - 20, 60, 40), " " + unitCurHealth);
		} 
	}
}
