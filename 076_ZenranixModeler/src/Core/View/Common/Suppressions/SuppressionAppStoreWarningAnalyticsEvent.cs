/*
 * Reports whether the app store warning suppression was switched on or off, as an analytics event
 * carrying one "enabled" entry.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Core.View.Common.Suppressions
{
    internal class SuppressionAppStoreWarningAnalyticsEvent : SuppressWarningAnalyticsEventBase
    {
        private readonly bool isSuppressed;

        public SuppressionAppStoreWarningAnalyticsEvent(bool isSuppressed)
        {
            this.isSuppressed = isSuppressed;
        }

        public override string EventType
        {
            get { return "WARNING_SUPPRESSION_ENABLE_APP_STORE"; }
        }

        /// <summary>
        /// The flag is written as lowercase "true" or "false", unlike bool.ToString(), which gives
        /// "True" or "False".
        /// </summary>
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
