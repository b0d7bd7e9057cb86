/*
 * Lets an enemy fire on a 3-second cycle. The gun raycast must hit something not tagged "Unit",
 * and then Attack fires only if the target is under 50 units away and in front.
 */
using UnityEngine;

public class L5EnemyFire : MonoBehaviour {
  public Rigidbody unitAmmo;
  public GameObject target;
  public float coolDown;
  public Transform gunEnemy;
  public AudioClip soundFireEnemy;
  public L5MoveTank PlCurHealth;

  void Start() {
    coolDown=3;
  }
  void Update () {
    coolDown-=Time.deltaTime;
    if(coolDown<=0){
      RaycastHit hit;
      Physics.Raycast(gunEnemy.position, gunEnemy.forward, out hit, 100);
      // A miss within 100 units, or a hit on a "Unit", skips firing, and the cycle restarts either
      // way.
      if(hit.distance>0){
        if (hit.collider.tag=="Unit"){
          print("В прицеле Enemy");
        }
        else{
          Attack();
        }
      }
      coolDown = 3;
    }
  }

  void FireEnemy(){
    if(PlCurHealth.myCurHealth>0){
      Rigidbody shot = Instantiate(unitAmmo,transform.position,transform.rotation) as Rigidbody;
      shot.velocity = transform.TransformDirection(Vector3.forward*100);
      SoundPlayEnemy();
    }
  }

  void Attack(){
    float dist = Vector3.Distance(target.transform.position, transform.position);
    Vector3 dir = (target.transform.position - transform.position).normalized;
    // A positive dot product of unit vectors means the target lies within 90 degrees of forward.
    float direction = Vector3.Dot(dir,transform.forward);
    if(dist < 50 && direction > 0){
      FireEnemy();
    }
  }
  void SoundPlayEnemy() {    
        AudioSource.PlayClipAtPoint(soundFireEnemy, transform.position);
  }
}
