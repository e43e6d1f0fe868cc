// Stand-in for the AdMob interstitial (GoogleMobileAds.Api, outside ad service): records the loads and
// shows asked; loads nothing, so IsLoaded stays false until a test sets `loaded`.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		// The stand-in's records, for every instance: ad unit ids of each LoadAd and each Show asked.
		public static readonly List<string> loadRequests = new List<string>();
		public static readonly List<string> showRequests = new List<string>();

		public readonly string adUnitId;
		// Set by a test to say the ad has loaded.
		public bool loaded;

		public event EventHandler<EventArgs> AdClosed;

		static InterstitialAd()
		{
			Engine.OnReset += () => { loadRequests.Clear(); showRequests.Clear(); };
		}

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) { loadRequests.Add(adUnitId); }

		public bool IsLoaded() { return loaded; }

		public void Show() { showRequests.Add(adUnitId); }

		// Called only by the host or a test, as when the player closes the shown ad.
		public void Close()
		{
			if (AdClosed != null) AdClosed(this, EventArgs.Empty);
		}
	}
}
