using UnityEngine;

public class L6EnemyFire : MonoBehaviour {
public Rigidbody unitAmmo;
public GameObject target;

public float coolDown;
public Transform gunEnemy;

public AudioClip soundFireEnemy;

public L6MoveTank PlCurHealth;

	// Инициализация.
	void Start () {
		// Время перезарядки пушки.
		coolDown = 3.0f;
	}
	
	// Вызывается каждый кадр
	void Update () {
		// Уменьшаем время перезарядки пушки.
		coolDown -= Time.deltaTime;
	
		// Если пушка заряжена, Испускаем луч вперёд.
		if (coolDown <= 0){		
			RaycastHit hit;
			// Hits beyond 100 units count as misses; hit.distance then stays 0, which the check
			// below relies on.
			Physics.Raycast(gunEnemy.position, gunEnemy.forward, out hit, 100);
		// Если что-то попало в луч, Выпускаем снаряд.
			if (hit.distance > 0 ) {
				// A Unit directly in the ray only logs; Attack runs only when something else is
				// hit first.
				if(hit.collider.tag == "Unit"){
					print ("В прицеле Enemy");
				}
				else{
					Attack ();
				}
			}
			// Сбрасываем время перезарядки пушки.
			coolDown = 3.0f;
		}
	}
		
	private void FireEnemy () {
		// Экземпляр снаряда.
		// только для живого игрока:
		if (PlCurHealth.myCurHealth > 0f){
		Rigidbody boltInstance = Instantiate(unitAmmo, transform.position,transform.rotation)
			as Rigidbody;
		boltInstance.velocity = transform.TransformDirection(Vector3.forward * 100);
		
		SoundPlayEnemy();
		}
	}
		
	 private void Attack(){
    	// Дистанция до цели.
        float distance = Vector3.Distance(target.transform.position, transform.position);
 
  		// Нормализованый вектор в направлении цели.
        Vector3 dirToPlayer = (target.transform.position - 
        	transform.position).normalized;
  
  		// Проверяем, находится ли цель в пределах видимости. (1 - этопрямо перед танком)
  
   		 float decVision = Vector3.Dot(dirToPlayer, transform.forward);
   
   		// Проверяем, в пределах ли цель атаки и  находится ли цель в пределах видимости.
    	if(distance < 50 && decVision > 0){
       	 FireEnemy();
   		 }
   	}
   
 
 
	
	private void SoundPlayEnemy(){
	AudioSource.PlayClipAtPoint(soundFireEnemy, transform.position);

	}
}
