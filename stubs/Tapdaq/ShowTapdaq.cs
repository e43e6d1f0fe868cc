// Stand-in for the Tapdaq full-screen ad caller (outside ad service): a component on the HUD whose
// show does nothing; onAdClose is raised only by the host or a test through CloseAd.
using System;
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

	public void ShowTapDaqAd()
	{
	}

	// Called only by the host or a test, as when the player closes the shown ad.
	public void CloseAd()
	{
		if (onAdClose != null) onAdClose();
	}
}
