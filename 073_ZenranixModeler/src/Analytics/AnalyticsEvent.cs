/*
 * Pairs an event's metadata with its details in one object with get-only properties; the registry
 * hands that same object to each listener.
 */
using Zenranix.Modeler.Analytics.ApplicationEvents;

namespace Zenranix.Modeler.Analytics
{
    public class AnalyticsEvent
    {
        public AnalyticsEvent(IMetadata metadata, IApplicationEvent eventDetails)
        {
            Metadata = metadata;
            EventDetails = eventDetails;
        }

        public IMetadata Metadata { get; }
        public IApplicationEvent EventDetails { get; }
    }
}
