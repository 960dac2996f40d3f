/*
 * Pairs the caller's metadata with a high-volume event's details in one read-only holder; the
 * constructor stores both references as given, without checks.
 */
namespace Zenranix.Modeler.Analytics
{
    using Zenranix.Modeler.Analytics.Events;

    public class HighVolumeAnalyticsEvent
    {
        public HighVolumeAnalyticsEvent(IMetadata metadata, IHighVolumeAnalyticsEvent eventDetails)
        {
            Metadata = metadata;
            EventDetails = eventDetails;
        }

        public IMetadata Metadata { get; }

        public IHighVolumeAnalyticsEvent EventDetails { get; }
    }
}
