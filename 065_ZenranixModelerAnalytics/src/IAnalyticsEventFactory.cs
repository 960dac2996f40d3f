/*
 * Contract for wrapping event details into a full AnalyticsEvent with metadata.
 */
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Analytics;

public interface IAnalyticsEventFactory
{
	AnalyticsEvent Create(IAnalyticsEvent analyticsEvent);
}
