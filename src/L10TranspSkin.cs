/*
 * Drives an enemy vehicle that steers toward the nearest object tagged "Unit" and fires rigidbody
 * shells at it. It loses health to "Amm" triggers and shows a health bar above itself. Update
 * picks the target again through SortTargets each frame. While the target is within range, Update
 * moves the vehicle and runs a reload countdown that calls FireEnemy. When health reaches zero,
 * OnTriggerEnter sets canFire to false, which stops FireEnemy from shooting. It also zeroes the
 * speeds when an explosion object is assigned.
 */
using System.Linq;
using UnityEngine;

public class L10TranspSkin : MonoBehaviour
{
    public const float reloadCooldown = 2.5f;

    // переменные для выбора цели - цель,позиция,скорость
    public GameObject[] targets;

    public GameObject curTarget;
    public int moveSpeed = 3;
    public float attackMaximumDistance = 150f; // максимальная дистанция атаки
    public float attackMinimumDistance = 1f; // минимальная дистанция атаки

    /// <summary>
    /// The countdown starts full, so the first shot comes after 2.5 seconds spent in range.
    /// </summary>
    public float reloadTimer = reloadCooldown;
    public float rotationSpeed = 1.5f;

    private Transform myTransform;

    // переменные для системы Health
    public float PushkaMaxHealth = 0;    // максимальное здоровье

    public float PushkaCurHealth = 0;    // текущее здоровье
    private float PushkaHealthBarLen;    // длина HealthBar
    public GUISkin PushkaSkin;           // скин для HealthBar
    public float PushkaAmmDamag;         // урон от попадания
    public GameObject PushkaExplFire;    // партиклы пушки
    public int Pushkawidth;              // HealthBar
    public int Pushkaheight;             // HealthBar
    public GameObject PushkaMiniMap;     // Значек игрока на мини-карте
    public AudioClip PushkaSoundFireEnemy; // звук выстрела пушки
    public AudioClip PushkaSoundDestroy; // звук разрушения пушки

    // Стрельба
    public Rigidbody PushkaAmmo;
    public Transform PushkagunEnemy;
    public RaycastHit Hit;

    private bool canFire = true;

    private void Awake()
    {
        myTransform = transform;
    }

    // Use this for initialization
    private void Start()
    {
        // Частицы пушки
        PushkaExplFire.SetActive(false);
    }

    // Update is called once per frame
    private void Update()
    {
        // Длина бара здоровья
        PushkaHealthBarLen = PushkaCurHealth / PushkaMaxHealth;


        // With no target, only a search runs; both moving and reloading wait for a later frame.
        if (curTarget != null)
        {
            // This distance belongs to the previous frame's target; SortTargets may replace that
            // target right after.
            var dis = Vector3.Distance(myTransform.position, curTarget.transform.position);  // дистанция до цели
            curTarget = SortTargets();

            // Limits are exclusive: with 1 and 150, a target at 150 units stops both moving and
            // reloading.
            if (curTarget != null && dis > attackMinimumDistance && dis < attackMaximumDistance)
            {
                myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(curTarget.transform.position - myTransform.position), rotationSpeed * Time.deltaTime);
                myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;  // Движение вперед
                // The timer counts down only while the target is in range; out of range it pauses
                // and keeps its value.
                if (reloadTimer > 0)
                {
                    reloadTimer -= Time.deltaTime;
                }
                // Clamping to zero lets the equality test below hit in the same frame the timer
                // passes zero. For example, 0.01 minus a 0.02-second frame gives -0.01, which is
                // clamped to 0, and the vehicle fires and resets to 2.5.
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

    private void OnTriggerEnter(Collider other)
    {
        // Once health is zero this test fails, so the destroy sound and effects run only once.
        if (other.collider.tag == "Amm" && PushkaCurHealth > 0)
        {
            PushkaCurHealth -= PushkaAmmDamag;
            if (PushkaCurHealth <= 0)       // взрыв пушки
            {
                tag = "Untagged";
                canFire = false;
                PushkaCurHealth = 0;
                SoundDestroyEnemy();
                if (PushkaExplFire)
                {
                    PushkaExplFire.SetActive(true);
                    Destroy(PushkaMiniMap, 1f);
                    moveSpeed = 0; ;
                    rotationSpeed = 0f;
                }
            }
        }
    }


    private void FireEnemy()        // Стреляем по врагам
    {
        if (canFire)
        {
            // A target that lost its "Unit" tag is not fired at; a new one is picked instead.
            if (curTarget.tag == "Unit")
            {
                SoundFireEnemy();
                Rigidbody shotEnemy = Instantiate(PushkaAmmo, PushkagunEnemy.position, PushkagunEnemy.rotation) as Rigidbody;
                // The launch direction comes from this vehicle's forward axis, not the gun's, at
                // 200 units per second.
                shotEnemy.velocity = transform.TransformDirection(Vector3.forward * 200);
            }
            else
                curTarget = SortTargets();
        }
    }

    /// <summary>
    /// Returns the nearest "Unit" object, or null if there is none. A zero closestDistance means no
    /// pick yet: units at 8 then 3 end with the one at 3.
    /// </summary>
    public GameObject SortTargets()
    {
        float closestDistance = 0;
        GameObject target = null;

        var Playertargets = GameObject.FindGameObjectsWithTag("Unit").ToList();

        foreach (GameObject go in Playertargets)
        {
            if (Vector3.Distance(go.transform.position, myTransform.position) < closestDistance || closestDistance == 0)
            {
                closestDistance = Vector3.Distance(go.transform.position, myTransform.position);
                target = go;
            }
        }
        return target;
    }

    private void SoundFireEnemy()
    {
        AudioSource.PlayClipAtPoint(PushkaSoundFireEnemy, transform.position);
    }

    private void SoundDestroyEnemy()
    {
        AudioSource.PlayClipAtPoint(PushkaSoundDestroy, transform.position);
    }

    private void OnGUI()
    {
        GUI.skin = PushkaSkin;
        // WorldToScreenPoint also projects points behind the camera; the local z check below hides
        // the bar for them.
        Vector3 screenPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Vector3 localPos = Camera.main.transform.InverseTransformPoint(transform.position);

        //  Отображаем HealthBar Gui
        if (localPos.z > 0)
        {
            Rect basepos = new Rect(screenPos.x - Pushkawidth, Screen.height - screenPos.y - Pushkaheight, 60, 15);
            // The fill is 60 pixels times the health fraction, drawn under a fixed 60-pixel frame,
            // with y flipped for GUI coordinates.
            GUI.Box(new Rect(screenPos.x - Pushkawidth, Screen.height - screenPos.y - Pushkaheight, 60 * PushkaHealthBarLen, 15), " ", GUI.skin.GetStyle("xpEnemy"));
            GUI.Box(basepos, " ", GUI.skin.GetStyle("bar"));
            GUI.Label(new Rect(screenPos.x - Pushkawidth + 20, Screen.height - screenPos.y - Pushkaheight - 20, 60, 40), " " + PushkaCurHealth);
        }
    }
}
