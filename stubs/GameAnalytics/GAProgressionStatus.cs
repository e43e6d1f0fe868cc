// Stand-in for the GameAnalytics progression status (outside analytics service).
namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus
	{
		Complete,
		Fail
	}
}
