using UnityEngine;

public class TurnTurretGun : MonoBehaviour {

	public CNAbstractController RotateJoystick;

	public Transform targetTurret;
	public Transform targetBullet;
	public Transform Ushk;
	public Transform UshkM;
	

	public float RotationSpeed = 10;


	 float Usk;
	 float markerOffset;
	
	// Update is called once per frame
	void Update () {

		// Usk is written here but not read anywhere in this class.
		Usk =targetBullet.transform.rotation.y;

		// Angle in degrees between the barrel and this object, used as the elevation limit below.
		float barrelAngle =Quaternion.Angle(targetBullet.rotation, transform.rotation);
	
		if (RotateJoystick != null)
		{
			float RotationX = RotateJoystick.GetAxis("Horizontal") * RotationSpeed * Time.deltaTime;
			float RotationY = RotateJoystick.GetAxis("Vertical") * RotationSpeed * Time.deltaTime;
		
			targetTurret.Rotate(0, RotationX, 0,Space.World);
			// markerOffset moves the UshkM marker vertically in step with barrel elevation, kept
			// within ±0.06 of 0.92.
			UshkM.transform.position = new Vector3 (0.61f, markerOffset +0.92f, 0);
		
			// Raises the barrel only while it is within 6 degrees; markerOffset grows by a 1/80 share of
			// the rotation, so a step of 0.8 adds 0.01.
			if (RotationY>0 && barrelAngle  < 6) { targetBullet.Rotate(-RotationY, 0, 0);
											if (barrelAngle  <5) {markerOffset+=RotationY/80; barrelAngle =0;
												if(markerOffset>0.06f){markerOffset=0.06f;}
				}
				}
			// With no vertical input and the barrel past 6 degrees, it is pushed back 2 degrees
			// per frame, down when it points above the turret and up when below.
			if (RotationY==0 && barrelAngle  >6) { targetBullet.Rotate(targetBullet.forward.y > transform.forward.y ? 2f : -2f, 0, 0);}
			if (RotationY<0 && barrelAngle  <6) { targetBullet.Rotate(-RotationY, 0, 0);
											if (barrelAngle  <5) {markerOffset-=(RotationY*-1)/80;barrelAngle  =0; 
												if(markerOffset<-0.06f){markerOffset=-0.06f;}
				}
				}

			if (RotationY<0 && barrelAngle  >6) { targetBullet.Rotate(targetBullet.forward.y > transform.forward.y ? 2 : -2, 0, 0);}

		}
		
	}
}
