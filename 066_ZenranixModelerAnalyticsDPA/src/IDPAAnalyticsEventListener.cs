/*
 * Contract for a listener that receives analytics events one at a time and flushes asynchronously.
 */
using Zenranix.Modeler.Analytics.Events;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Analytics.DPA
{
    public interface IDPAAnalyticsEventListener
    {
        void Notify(HighVolumeAnalyticsEvent analyticsEvent);
        Task FlushAsync();
    }
}
