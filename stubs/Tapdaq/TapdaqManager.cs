// Stand-in for the Tapdaq ad manager (outside ad service): a scene component holding the ad states,
// which a test sets (nothing loads by itself); showing and hiding the menu ad do nothing.
using UnityEngine;

public class TapdaqManager : MonoBehaviour
{
	public class Ad
	{
		public bool isloaded;
	}

	// Set by a test: the full-screen ad is loaded.
	public Ad PH2_Ad = new Ad();
	// Set by a test: the menu ad is loaded, and whether ads can be had at all.
	public bool mainMenuAdLoaded;
	public bool isAdAvailable;

	public bool getIsMainMenuAdLoaded() { return mainMenuAdLoaded; }

	public void showMainMenu()
	{
	}

	public void HideMainMenuAd()
	{
	}
}
