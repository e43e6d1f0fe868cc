/*
 * Drives the static AdManager through its MoPub, AdMob and launch-content entry points and checks
 * what reaches the fakes' request and show lists, the shared MoPubManager.INTERSTITIAL_AD_STATE
 * and AD_COUNT. The tests set that state by hand where the ad network's load and show callbacks
 * would set it, so each step sees the state it needs. The last test moves to
 * LocalPushNotificationManager, pausing and resuming it to check the reminders it schedules and
 * cancels.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
	const string V = AdManager.MP_VIDEO, I = AdManager.MP_AllInterstitial;

	[Fact]
	public void LevelLoadsAVideoAndShowsItOnceLoaded()
	{
		AdManager.LoadMopub();
		Assert.Equal(new[] { V }, MoPub.interstitialRequests);
		Assert.Equal(MoPubManager.INTERSTITIAL_STATES.LOAD_IN_PROGRESS, MoPubManager.INTERSTITIAL_AD_STATE);

		// Stands in for the load callback; ShowMopub is expected to show only once this state is
		// reached.
		MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOAD_SUCCESS;
		AdManager.ShowMopub();

		Assert.Equal(new[] { V }, MoPub.interstitialShows);
		Assert.Equal(MoPubManager.INTERSTITIAL_STATES.SHOW_IN_PROGRESS, MoPubManager.INTERSTITIAL_AD_STATE);
		Assert.Equal(1, AdManager.AD_COUNT);
	}

	[Fact]
	public void CountPicksVideoOnOneAndMultiplesOfThreeForLoadAndShow()
	{
		// Round n requests and shows V when n is 1 or a multiple of 3, otherwise I: rounds 1..7
		// give V, I, V, I, I, V, I.
		string[] expected = { V, I, V, I, I, V, I };
		foreach (string unit in expected)
		{
			// Each round: the last ad was shown, so a new load is open.
			MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.SHOW_IN_PROGRESS;
			AdManager.LoadMopub();
			MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOAD_SUCCESS;
			AdManager.ShowMopub();
		}
		Assert.Equal(expected, MoPub.interstitialRequests);
		Assert.Equal(expected, MoPub.interstitialShows);
	}

	[Fact]
	public void LoadWaitsWhileARequestIsUnderWayOrLoadedAndShowOnlyWhatLoaded()
	{
		AdManager.LoadMopub();
		// A second load while the first is still LOAD_IN_PROGRESS, and both loads once
		// LOAD_SUCCESS is set, must add nothing: only the first V request remains.
		AdManager.LoadMopub();
		MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOAD_SUCCESS;
		AdManager.LoadMopub();
		AdManager.LoadMopubVideo();
		Assert.Equal(new[] { V }, MoPub.interstitialRequests);

		MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOAD_IN_PROGRESS;
		// Still loading, so the show call shows nothing.
		AdManager.ShowMopub();
		Assert.Empty(MoPub.interstitialShows);

		// A count of 0 shows nothing even with an ad loaded.
		AdManager.AD_COUNT = 0;
		MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOAD_SUCCESS;
		AdManager.ShowMopub();
		Assert.Empty(MoPub.interstitialShows);

		// A loaded interstitial does not stop the video that the next count picks.
		AdManager.AD_COUNT = 1;
		MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.NONE;
		AdManager.LoadMopub();
		MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOAD_SUCCESS;
		AdManager.LoadMopub();
		Assert.Equal(new[] { V, I, V }, MoPub.interstitialRequests);
	}

	[Fact]
	public void AdMobShowsOnlyOnceLoadedAndReloadsWhenClosed()
	{
		// With no interstitial held, each show call only starts a load: two calls, two load
		// requests, nothing shown.
		AdManager.interstitial = null;
		AdManager.ShowAdmobInterstitial();
		AdManager.ShowAdmobInterstitial();
		Assert.Equal(2, InterstitialAd.loadRequests.Count);
		Assert.Empty(InterstitialAd.showRequests);

		InterstitialAd shown = AdManager.interstitial;
		// Marking the held ad loaded lets the third call show it without another load request.
		shown.loaded = true;
		AdManager.ShowAdmobInterstitial();
		Assert.Equal(new[] { AdManager.AdMob_AllInterstitial }, InterstitialAd.showRequests);
		Assert.Equal(2, InterstitialAd.loadRequests.Count);

		// Closing the shown ad starts a third load and puts a new, unloaded interstitial in its
		// place.
		shown.Close();
		Assert.Equal(3, InterstitialAd.loadRequests.Count);
		Assert.NotSame(shown, AdManager.interstitial);
		Assert.False(AdManager.interstitial.IsLoaded());
	}

	[Fact]
	public void WithAdsRemovedNothingIsRequestedOrShown()
	{
		PreferenceManager.AdsRemoved = true;
		AdManager.interstitial = null;
		// The state and count are set as if an ad were ready, so only the AdsRemoved flag can stop
		// the calls below.
		MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOAD_SUCCESS;
		AdManager.AD_COUNT = 2;

		AdManager.LoadMopub();
		AdManager.LoadMopubVideo();
		AdManager.ShowMopub();
		AdManager.ShowMopubVideo();
		AdManager.RequestAdMobInterstitial();
		AdManager.ShowAdmobInterstitial();
		AdManager.ShowPHContent(AdManager.PH_GAMELAUNCH);

		// NONE is the state in which a load would otherwise be sent.
		MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.NONE;
		AdManager.LoadMopub();
		Assert.Empty(MoPub.interstitialRequests);
		Assert.Empty(MoPub.interstitialShows);
		Assert.Empty(InterstitialAd.loadRequests);
		Assert.Null(AdManager.interstitial);
	}

	[Fact]
	public void PauseSchedulesTheFiveRemindersAndResumeCancelsThem()
	{
		// Escape level 7 is expected inside the texts of reminders 3 to 5.
		PreferenceManager.setEscapeLevel(7);
		LocalPushNotificationManager manager = SingeltonBase<LocalPushNotificationManager>.Instance;
		Assert.Same(manager, SingeltonBase<LocalPushNotificationManager>.Instance);

		// Calls the pause handler as Unity does when the app goes to the background.
		manager.SendMessage("OnApplicationPause", true);

		// Reminders 1 to 5 wait 10 minutes, 1 hour, 1 day, 2 days and 7 days, in seconds.
		Assert.Equal(new long[] { 600, 3600, 86400, 172800, 604800 },
			new[] { 1, 2, 3, 4, 5 }.Select(id => LocalNotification.scheduled[id].delaySeconds));
		Assert.Contains("Energy refilled", LocalNotification.scheduled[1].message);
		for (int id = 3; id <= 5; id++)
			Assert.Contains("level 7,", LocalNotification.scheduled[id].message);

		// Resuming cancels all five ids in order and leaves nothing scheduled.
		manager.SendMessage("OnApplicationPause", false);
		Assert.Empty(LocalNotification.scheduled);
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, LocalNotification.cancelRequests);
		Assert.Empty(Engine.Errors);
	}
}
