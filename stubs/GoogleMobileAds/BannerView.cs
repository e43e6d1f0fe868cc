// Stand-in for the AdMob banner (GoogleMobileAds.Api, outside ad service): named as a type only.
namespace GoogleMobileAds.Api
{
	public class BannerView
	{
	}
}
