// Stand-in for the MoPub ad plugin (outside ad service): records the interstitial requests and shows
// asked; loads and shows nothing.
using System.Collections.Generic;
using UnityEngine;

public static class MoPub
{
	// The stand-in's records: ad unit ids asked to load and to show, in order.
	public static readonly List<string> interstitialRequests = new List<string>();
	public static readonly List<string> interstitialShows = new List<string>();

	static MoPub()
	{
		Engine.OnReset += () => { interstitialRequests.Clear(); interstitialShows.Clear(); };
	}

	public static void requestInterstitialAd(string adUnitId, string keywords)
	{
		interstitialRequests.Add(adUnitId);
	}

	public static void showInterstitialAd(string adUnitId)
	{
		interstitialShows.Add(adUnitId);
	}
}
