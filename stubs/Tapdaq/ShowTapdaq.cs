// Stand-in for the Tapdaq full-screen ad caller (outside ad service): a component on the HUD that
// records each show asked with the level its CurrentLevel callback gives; onAdClose is raised only
// by the host or a test through CloseAd.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShowTapdaq : MonoBehaviour
{
	public event Func<int> CurrentLevel;
	public event Action onAdClose;

	TapdaqManager manager;
	// The scene's TapdaqManager unless one is set.
	public TapdaqManager tapdaqManager
	{
		get { if (!manager) manager = FindObjectOfType<TapdaqManager>(); return manager; }
		set { manager = value; }
	}

	// The stand-in's record: the level of each show asked (0 when nothing answers CurrentLevel).
	public readonly List<int> showRequests = new List<int>();

	public void ShowTapDaqAd()
	{
		showRequests.Add(CurrentLevel != null ? CurrentLevel() : 0);
	}

	// Called only by the host or a test, as when the player closes the shown ad.
	public void CloseAd()
	{
		if (onAdClose != null) onAdClose();
	}
}
