/*
 * Fires a projectile when the OnMyFire notification arrives, if ammo remains and no reload is
 * pending. Each frame it then runs two timers: a 0.2-second display of shootTank and a 3-second
 * reload. OnGUI shows the ammo count and the remaining reload time.
 */
using UnityEngine;

public class Weapons : MonoBehaviour {

	public int CurAmmoCount = 10;
	public int MaxAmmoCount = 10;

	public Transform gunObj;
	public Rigidbody projectile;
	public int AmmoBoxWidth = 250;
	public int AmmoBoxHeight = 90;

	public GameObject shootTank;



	private float shootLifetime = 0;
	private float reloadLifetime = 0;

	public AudioClip soundFire;
	
	void Start()
	{
		this.shootTank.SetActive(false); 
		// Registering here is the only route to OnMyFire, and from there to FireOneShoot.
		NotificationCenter.DefaultCenter.AddObserver(this, "OnMyFire");
	}
	void Update () 
	{
		if (reloadLifetime > 0)
		{
			reloadLifetime -= Time.deltaTime;
		}
		// Clamps the timer at 0, so the reload gate opens and the label never shows a negative
		// value.
		if (reloadLifetime < 0)
		{
			reloadLifetime = 0;
		}

		if (shootLifetime > 0)
		{
			shootLifetime -= Time.deltaTime;
		}
		if (shootLifetime <= 0)
		{
			this.shootTank.SetActive(false); 
		}
	}

	void OnMyFire()
	{

		if(CurAmmoCount>0 & reloadLifetime <= 0)
		{
			FireOneShoot();
		}		
	}

	void FireOneShoot()
	{
		Rigidbody rocketShell = Instantiate(projectile, transform.position, transform.rotation) as Rigidbody;
		// The shell moves at 150 units per second along this object's local forward axis.
		rocketShell.velocity = transform.TransformDirection(Vector3.forward * 150);
		SoundPlay();

		this.shootTank.SetActive(true); 
		this.CurAmmoCount--;
		this.shootLifetime = 0.2f;
		this.reloadLifetime = 3;
	}

	void SoundPlay(){
		AudioSource.PlayClipAtPoint(soundFire,transform.position);
		}
		

	
	
	void OnGUI() {
		// The box starts 160 pixels left of centre, so a screen 800 wide puts it at x 240.
		GUI.Box(new Rect ( (Screen.width/2)-160, 0, AmmoBoxWidth, AmmoBoxHeight), string.Empty); 
		GUI.Label(new Rect ( (Screen.width/2)-120, 10, AmmoBoxWidth, AmmoBoxHeight),
			         "   : " + CurAmmoCount + " / " + MaxAmmoCount);
		GUI.Label(new Rect ( (Screen.width/2)-120, 30, AmmoBoxWidth, AmmoBoxHeight),
			         "   : " + reloadLifetime);
	
	}
}
