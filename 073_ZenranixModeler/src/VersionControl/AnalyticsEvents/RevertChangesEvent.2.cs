/*
 * Analytics event with the fixed type REVERT_CHANGES. Its only property, source, is the
 * RevOperationSource captured at construction, which ToDictionary writes as its enum name on each
 * call.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.VersionControl.AnalyticsEvents
{
    public class RevertChangesEvent : IAnalyticsEvent
    {
        private readonly RevOperationSource source;

        public string EventType { get { return "REVERT_CHANGES"; } }

        public RevertChangesEvent(RevOperationSource source)
        {
            this.source = source;
        }

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>()
            {
                {"source", source.ToString()}
            };
        }
    }
}
