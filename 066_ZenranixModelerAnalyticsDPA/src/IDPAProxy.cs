/*
 * Contract for sending a batch of analytics events, returning a string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Analytics.DPA
{
    public interface IDPAProxy
    {
        Task<string> SendEvents(IList<HighVolumeAnalyticsEvent> events);
    }
}
