/*
 * Turns event details into a full analytics event; the registry drops any null result.
 */
using Zenranix.Modeler.Analytics.ApplicationEvents;

namespace Zenranix.Modeler.Analytics
{
    public interface IAnalytisEventFactory
    {
        AnalyticsEvent Create(IApplicationEvent applicationEvent);
    }
}
