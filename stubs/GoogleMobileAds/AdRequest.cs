// Stand-in for the AdMob ad request (GoogleMobileAds.Api, outside ad service): an empty request.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}
}
