// Stand-in for the GameAnalytics SDK's GA_Resource (plain): only the flow type of a resource event.
namespace GameAnalyticsSDK
{
	public class GA_Resource
	{
		public enum GAResourceFlowType
		{
			GAResourceFlowTypeSource,
			GAResourceFlowTypeSink
		}
	}
}
