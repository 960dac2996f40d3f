/*
 * Analytics event with the fixed type GET_HYBRID_MOBILE_APP and no properties; each ToDictionary
 * call returns a new empty dictionary.
 */
namespace Zenranix.Modeler.WebUI.Analytics
{
	using System.Collections.Generic;
	using Zenranix.Modeler.Analytics.Events;

	public class GetHybridMobileAppAnalyticsEvent : IAnalyticsEvent
	{
		public string EventType => "GET_HYBRID_MOBILE_APP";

		public Dictionary<string, string> ToDictionary()
		{
			return new Dictionary<string, string>();
		}
	}
}
