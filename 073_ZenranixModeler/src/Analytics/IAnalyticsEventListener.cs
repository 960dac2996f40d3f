/*
 * Receives each built analytics event; the registry awaits Notify for every listener.
 */
using System.Threading.Tasks;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics
{
    [RegisterAll]
    public interface IAnalyticsEventListener
    {
        Task Notify(AnalyticsEvent analyticsEvent);
    }
}
