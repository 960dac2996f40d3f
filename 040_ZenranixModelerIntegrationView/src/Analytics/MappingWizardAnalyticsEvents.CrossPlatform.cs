/*
 * Two analytics events report when a mapping wizard opens and closes. Both carry the wizard's Guid
 * under "wizard_id", so the two events for one wizard can be paired by that value.
 */
using Zenranix.Modeler.Analytics.Events;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration.View.Analytics
{
    public class MappingWizardClosedAnalyticsEvent: IAnalyticsEvent
    {
        private readonly Guid wizardId;
        
        private readonly string reason;
        
        public string EventType => "MAPPING_WIZARD_CLOSED";

        public MappingWizardClosedAnalyticsEvent(Guid wizardId, bool finished)
        {
            this.wizardId = wizardId;
            // The boolean becomes a fixed label: true gives "Finish" and false gives "Cancel". No
            // other reason value can be produced.
            this.reason = finished ? "Finish" : "Cancel";
        }

        /// <summary>
        /// Guid.ToString() uses the default hyphenated "D" format, so "wizard_id" is written in the
        /// same form in both events.
        /// </summary>
        public Dictionary<string, string> ToDictionary() => new Dictionary<string, string>()
        {
            { "wizard_id", this.wizardId.ToString() },
            { "reason", this.reason}
        };
    }

    public class MappingWizardOpenedAnalyticsEvent: IAnalyticsEvent
    {
        private readonly Guid wizardId;

        public string EventType => "MAPPING_WIZARD_OPENED";

        public MappingWizardOpenedAnalyticsEvent(Guid wizardId)
        {
            this.wizardId = wizardId;
        }

        public Dictionary<string, string> ToDictionary() => new Dictionary<string, string>()
        {
            { "wizard_id", this.wizardId.ToString() },
        };
    }
}
