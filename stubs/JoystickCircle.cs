// Stands in for the on-screen joystick script a Unity project carries in its assets: a touch held
// at (x, y) from the stick's centre, in units of its radius, gives the stick's angle and force.
using System;
using UnityEngine;

public class JoystickCircle : MonoBehaviour
{
	// Radians, 0 up and positive to the right.
	public float outputAngleRad;
	// 0 to 1.
	public float outputForce;

	public void Touch(float x, float y)
	{
		outputAngleRad = (float)Math.Atan2(x, y);
		outputForce = Math.Min(1, (float)Math.Sqrt(x * x + y * y));
	}
}
