// Stand-in for the MoPub plugin's state holder (outside ad service): the shared interstitial state.
// No ad ever loads by itself; a test sets INTERSTITIAL_AD_STATE to LOAD_SUCCESS to say one has.
using UnityEngine;

public static class MoPubManager
{
	public enum INTERSTITIAL_STATES
	{
		NONE,
		LOAD_IN_PROGRESS,
		LOAD_SUCCESS,
		SHOW_IN_PROGRESS,
		// The same state as LOAD_SUCCESS under the name HudScript reads.
		AD_LOADED = LOAD_SUCCESS
	}

	public static INTERSTITIAL_STATES INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.NONE;

	static MoPubManager()
	{
		Engine.OnReset += () => { INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.NONE; };
	}
}
