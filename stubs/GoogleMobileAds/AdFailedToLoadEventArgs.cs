// Stand-in for the AdMob load-failure arguments (GoogleMobileAds.Api, outside ad service).
using System;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}
}
