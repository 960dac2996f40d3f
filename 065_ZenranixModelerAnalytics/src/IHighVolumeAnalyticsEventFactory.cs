/*
 * Declares a factory that wraps high-volume event details in a HighVolumeAnalyticsEvent.
 */
namespace Zenranix.Modeler.Analytics
{
    using Zenranix.Modeler.Analytics.Events;

    public interface IHighVolumeAnalyticsEventFactory
    {
        HighVolumeAnalyticsEvent Create(IHighVolumeAnalyticsEvent analyticsEvent);
    }
}
