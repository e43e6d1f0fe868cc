// Stand-in for UMJDemo_Joystick (outside on-screen joystick demo package): the stick's direction
// and touch force, which the host sets directly; nothing reads real touches.
using UnityEngine;

public class UMJDemo_Joystick : MonoBehaviour
{
	public Vector2 JSK_Direction;		// the stick's offset from its centre, in pixels
	public float JSK_TouchForce;		// how far the stick is pushed; 0 when untouched
}
