// Stand-in for the joystick asset: the abstract controller that TurnTurretGun reads, and one
// concrete joystick that the host moves by a drag from its centre.
using System;
using UnityEngine;

public abstract class CNAbstractController : MonoBehaviour
{
	public abstract float GetAxis(string axisName);
}

public class CNJoystick : CNAbstractController
{
	/// <summary>The centre on the screen, in pixels.</summary>
	public float centreX, centreY;
	public float radius = 50;
	float horizontal, vertical;

	/// <summary>Host handle: the finger at screen point x, y.</summary>
	public void Drag(float x, float y)
	{
		horizontal = Math.Clamp((x - centreX) / radius, -1, 1);
		vertical = Math.Clamp((y - centreY) / radius, -1, 1);
	}

	public void Release() { horizontal = vertical = 0; }

	public override float GetAxis(string axisName)
	{
		return axisName == "Horizontal" ? horizontal : axisName == "Vertical" ? vertical : 0;
	}
}
