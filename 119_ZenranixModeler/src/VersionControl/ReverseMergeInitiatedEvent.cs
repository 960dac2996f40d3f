/*
 * Reports the start of a reverse merge with its start and end revisions, sent under one name as
 * both an application event and an analytics event.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    public class ReverseMergeInitiatedEvent : IApplicationEvent, IAnalyticsEvent
    {
        private readonly Revision startRevision;
        private readonly Revision endRevision;

        public ReverseMergeInitiatedEvent(Revision startRevision, Revision endRevision)
        {
            this.startRevision = startRevision;
            this.endRevision = endRevision;
        }

        public string ApplicationEventType => "REVERSE_MERGE_INITIATED";

        public string EventType => ApplicationEventType;

        /// <summary>
        /// Both revisions render through Revision.ToString, so their text form depends on that
        /// type.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                { "start_revision", startRevision.ToString() },
                { "end_revision", endRevision.ToString() },
            };
        }
    }
}
