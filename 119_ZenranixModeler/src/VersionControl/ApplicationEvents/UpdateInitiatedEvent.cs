using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.VersionControl.ApplicationEvents
{
    /// <summary>
    /// Reported when an update starts, recording where it was started from.
    /// </summary>
    internal class UpdateInitiatedEvent : IApplicationEvent
    {
        public string ApplicationEventType => "UPDATE_INITIATED";

        public UpdateInitiatedEvent(RevOperationSource source)
        {
            Source = source;
        }

        public RevOperationSource Source { get; }

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string> { { "source", Source.ToString() } };
        }
    }
}
