/*
 * Analytics event of type REVERT_CHANGES whose only property is the operation source, written
 * under the key source via source.ToString().
 */
using Zenranix.Modeler.Analytics.Events;
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.AnalyticsEvents
{
	public class RevertChangesEvent : IAnalyticsEvent
	{
		private readonly RevOperationSource source;
		public RevertChangesEvent(RevOperationSource source)
		{
			this.source = source;
		}

		public string EventType => "REVERT_CHANGES";
		
		public Dictionary<string, string> ToDictionary()
		{
			return new Dictionary<string, string> { { "source", source.ToString() } };
		}
	}
}
