// Stand-in for 2D Toolkit's UI parts (outside 2D sprite/UI package): tk2dUIItem (a button the host
// clicks with SimulateClick), tk2dUIProgressBar and tk2dUIScrollableArea keep their state only.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	// Set as the scene would: the name of the target's method that a click calls, e.g. "ItemSelected".
	public string SendMessageOnClickMethodName = "";

	/// <summary>The host's part: a tap on this item. If the item is active and enabled, sends the
	/// click message to sendMessageTarget with this item as its argument, as tk2d does. Returns
	/// whether a message was sent.</summary>
	public bool SimulateClick()
	{
		if (!isActiveAndEnabled || sendMessageTarget == null || string.IsNullOrEmpty(SendMessageOnClickMethodName)) return false;
		sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this, SendMessageOptions.RequireReceiver);
		return true;
	}
}

public class tk2dUIProgressBar : MonoBehaviour
{
	float barValue;

	// The filled part, 0..1.
	public float Value
	{
		get { return barValue; }
		set { barValue = Mathf.Clamp01(value); }
	}
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	float scrollValue;

	// The scroll position, 0 (top) .. 1 (end); read by the host.
	public float Value { get { return scrollValue; } }

	public void SetScrollPercentWithoutEvent(float percent)
	{
		scrollValue = Mathf.Clamp01(percent);
	}
}
