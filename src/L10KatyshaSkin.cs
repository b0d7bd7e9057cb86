/*
 * Moves an enemy vehicle toward the nearest object tagged "Unit", takes damage from "Amm" triggers
 * and draws a health bar over itself. Update picks the target again through SortTargets each
 * frame. It drives only while that distance lies between the two attack limits. OnTriggerEnter
 * lowers PushkaCurHealth, and Update turns it into the fraction that OnGUI draws.
 */
using System.Linq;
using UnityEngine;

public class L10KatyshaSkin : MonoBehaviour
{
    // переменные для выбора цели - цель,позиция,скорость
    public GameObject[] targets;

    public GameObject curTarget;
    public int moveSpeed = 3;
    public float attackMaximumDistance = 200f; // максимальная дистанция атаки
    public float attackMinimumDistance = 5f; // минимальная дистанция атаки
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
    public AudioClip PushkaSoundDestroy; // звук разрушения пушки

    // Стрельба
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

        // With no target yet, only a search runs this frame, and movement starts on the next one.
        if (curTarget != null)
        {
            // The distance is measured to the previous frame's target, before SortTargets may
            // replace it.
            var dis = Vector3.Distance(myTransform.position, curTarget.transform.position);  // дистанция до цели
            curTarget = SortTargets();

            // Both limits are exclusive: with the defaults 5 and 200, a target at 4 or at 200
            // units leaves the vehicle standing still.
            if (curTarget != null && dis > attackMinimumDistance && dis < attackMaximumDistance)
            {
                // A Slerp factor of rotationSpeed * deltaTime turns only part of the way each
                // frame, so the forward motion bends into a curve.
                myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(curTarget.transform.position - myTransform.position), rotationSpeed * Time.deltaTime);
                myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;  // Движение вперед
                curTarget = SortTargets();
            }
        }
        else
        {
            curTarget = SortTargets();
        }
    }


    private void OnTriggerEnter(Collider other)
    {
        // The health check makes later hits do nothing, so the destroy sound plays once.
        if (other.collider.tag == "Amm" && PushkaCurHealth > 0)
        {
            PushkaCurHealth -= PushkaAmmDamag;
            if (PushkaCurHealth <= 0)       // взрыв пушки
            {
                tag = "Untagged";
                canFire = false;
                PushkaCurHealth = 0;
                SoundDestroyEnemy();
                // Motion stops only when an explosion object is assigned.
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

    /// <summary>
    /// Returns the nearest "Unit" object, or null if there is none. A closestDistance of zero means
    /// no candidate yet: for units at 10 and 4, the first sets 10 and then 4 replaces it.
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

    private void SoundDestroyEnemy()
    {
        AudioSource.PlayClipAtPoint(PushkaSoundDestroy, transform.position);
    }

    private void OnGUI()
    {
        GUI.skin = PushkaSkin;
        Vector3 screenPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        Vector3 localPos = Camera.main.transform.InverseTransformPoint(transform.position);

        //  Отображаем HealthBar Gui
        if (localPos.z > 0)
        {
            // GUI y grows downward, hence Screen.height - screenPos.y; at half health the fill is
            // 30 of the 60 pixels.
            Rect basepos = new Rect(screenPos.x - Pushkawidth, Screen.height - screenPos.y - Pushkaheight, 60, 15);
            GUI.Box(new Rect(screenPos.x - Pushkawidth, Screen.height - screenPos.y - Pushkaheight, 60 * PushkaHealthBarLen, 15), " ", GUI.skin.GetStyle("xpEnemy"));
            GUI.Box(basepos, " ", GUI.skin.GetStyle("bar"));
            GUI.Label(new Rect(screenPos.x - Pushkawidth + 20, Screen.height - screenPos.y - Pushkaheight - 20, 60, 40), " " + PushkaCurHealth);
        }
    }
}
