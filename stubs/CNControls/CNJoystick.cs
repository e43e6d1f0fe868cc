// Stand-in for CN Controls' CNJoystick (outside on-screen touch controls package): the on-screen
// stick; Enable and Disable switch it on and off (off, it reads 0 and takes no input).
using UnityEngine;

public class CNJoystick : CNAbstractController
{
	public void Enable()
	{
		enabled = true;
	}

	public void Disable()
	{
		enabled = false;
	}
}
