// Stand-in for CN Controls' CNAbstractController (outside on-screen touch controls package): a touch
// control whose axes and touch events the host sets and raises with the Simulate... methods.
using System;
using UnityEngine;

public class CNAbstractController : MonoBehaviour
{
	float horizontal, vertical;
	bool fingerDown;

	public event Action<Vector3> ControllerMovedEvent;				// the stick's axes (x horizontal, y vertical)
	public event Action<CNAbstractController> FingerTouchedEvent;
	public event Action FingerLiftedEvent;
	public event Action<Touch> TouchReferenceEvent;				// the touch that took the control

	public float GetAxis(string axisName)
	{
		if (axisName == "Horizontal") return horizontal;
		if (axisName == "Vertical") return vertical;
		throw new ArgumentException("Input axis " + axisName + " is not set up");
	}

	// The host's part. A control that is not active and enabled takes no input: these then do
	// nothing and return false.

	/// <summary>A finger comes down on the control: raises TouchReferenceEvent(touch), then FingerTouchedEvent(this).</summary>
	public bool SimulateTouch(Touch touch = default(Touch))
	{
		if (!isActiveAndEnabled) return false;
		fingerDown = true;
		if (TouchReferenceEvent != null) TouchReferenceEvent(touch);
		if (FingerTouchedEvent != null) FingerTouchedEvent(this);
		return true;
	}

	/// <summary>The stick is dragged: sets both axes, then raises ControllerMovedEvent(horizontal, vertical, 0).</summary>
	public bool SimulateMove(float horizontalValue, float verticalValue)
	{
		if (!isActiveAndEnabled) return false;
		horizontal = horizontalValue;
		vertical = verticalValue;
		if (ControllerMovedEvent != null) ControllerMovedEvent(new Vector3(horizontal, vertical, 0f));
		return true;
	}

	/// <summary>The finger leaves the control: the axes go back to 0, then FingerLiftedEvent is raised.
	/// Does nothing when no finger is down.</summary>
	public bool SimulateLift()
	{
		if (!isActiveAndEnabled || !fingerDown) return false;
		Lift();
		return true;
	}

	void Lift()
	{
		fingerDown = false;
		horizontal = vertical = 0f;
		if (FingerLiftedEvent != null) FingerLiftedEvent();
	}

	// Disabled (or hidden) the control lets go, so whoever reads it stops.
	void OnDisable()
	{
		if (fingerDown) Lift();
		horizontal = vertical = 0f;
	}
}
