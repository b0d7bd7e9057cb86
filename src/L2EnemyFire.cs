using UnityEngine;

/// <summary>
/// A turret fires at most once per 3 second cooldown, and only when its gun ray is not blocked by
/// another Unit and the target is in front of it within 50 units.
/// </summary>
public class L2EnemyFire : MonoBehaviour {

	//Обьект снаряда Enemy
	public Rigidbody unitAmmo;

	//Обьект цели Enemy
	public GameObject target;

	//Кулдаун выстрелов Enemy
	public float coolDown;

	//Месторасположение выстрелов снаряда
	public Transform gunEnemy;

	//Обьект звука выстрелов Enemy
	public AudioClip soundFireEnemy;

	//Обьект класса со скрипта L2MoveTank
	public L2MoveTank PlCurHealth;

	void Start () {
		//При старте кулдаун установливаем значение 3
		coolDown = 3f;
	}

	void Update () {
		//Кулдаун с течением времени отнимается и показывает в 0 единиц
		coolDown -= Time.deltaTime;

		//Если кулдаун Enemy будет равно или меньше 0 едениц
		if (coolDown <= 0){

			//Создаем переменную класса RayCast
			RaycastHit hit;

			//Создаем луч в точке gunEnemy с вправо говорит forward и на 100 метров
			Physics.Raycast(gunEnemy.position, gunEnemy.forward, out hit, 100);

			//Если будет проверка расстояния и попадут в цель
			if(hit.distance>0){

				//Если тэг НЕ будет равно Unit
				if(hit.collider.tag != "Unit"){

					//Вызов функции Attack()
					Attack();

				}

				else print("В прицеле Enemy");
			}
			//Обнуляем кулдаун
			coolDown = 3;
		}
	}

	/// <summary>
	/// The shot leaves from this transform rather than from gunEnemy, and no shot is fired once the
	/// player's health has reached zero.
	/// </summary>
	void FireEnemy(){

		//Если игрок жив
		if(PlCurHealth.myCurHealth > 0){

			//Создаем класс обьекта Rigidbody
			var TriggerAmmo = Instantiate(unitAmmo, transform.position, transform.rotation) as Rigidbody;

			//Выстрел снаряда вперед с масштабом 100
			TriggerAmmo.velocity = transform.TransformDirection(Vector3.forward * 100);

			//Проигрываем звук по какой-то позиции если он будет true
			SoundPlayEnemy();
		}
	}
	
	/// <summary>
	/// The dot product is above zero only when the target lies in the forward half-space, so
	/// turrets never fire at targets behind them.
	/// </summary>
	void Attack(){

		//Создаем переменную дистанция родителя до цели снаряда Enemy
		float dist = Vector3.Distance(target.transform.position, transform.position);

		//Нормализация позиций цели и перемещающегося Enemy
		Vector3 dir = (target.transform.position - transform.position).normalized;

		//Определяет угол между вектором направлению enemy с положением цели
		float direction = Vector3.Dot(dir, transform.forward);

		//Если дистанция будет меньше 50 метров и направление цели на сколько градусов отличается от enemy
		if(dist<50f && direction > 0){

			//Вызов функции FireEnemy()
			FireEnemy();
		}
	}


	void SoundPlayEnemy(){

		//Обьект звука запуска по какой-то позиции
		AudioSource.PlayClipAtPoint(soundFireEnemy, transform.position);
	}

}
