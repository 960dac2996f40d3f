/*
 * Contract for turning a sequence of analytics events into a list of field dictionaries.
 */
using Zenranix.Modeler.Analytics.Events;
using System.Collections.Generic;

namespace Zenranix.Modeler.Analytics.DPA
{
    public interface IDPARequestFactory
    {
        List<Dictionary<string, object>> FromBatch(IEnumerable<HighVolumeAnalyticsEvent> events);
    }
}
