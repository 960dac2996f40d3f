/*
 * Analytics event recording whether the app-store warning suppression was switched on or off; its
 * payload has a single enabled entry holding the lowercase string true or false.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Common.Suppressions.Analytics
{
	internal class SuppressionAppStoreWarningApplicationEvent : SuppressWarningApplicationEventBase
	{
		private readonly bool isSuppressed;

		public SuppressionAppStoreWarningApplicationEvent(bool isSuppressed)
		{
			this.isSuppressed = isSuppressed;
		}

		public override string ApplicationEventType => "warning_suppression_enable_app_store";

		public override Dictionary<string, string> ToDictionary()
		{
			return new Dictionary<string, string>
			       {
				       {
					       "enabled", isSuppressed ? "true" : "false"
				       }
			       };
		}
	}
}
