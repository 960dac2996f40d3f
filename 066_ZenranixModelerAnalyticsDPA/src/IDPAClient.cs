/*
 * Posts analytics JSON and reports how many posts are in flight.
 */
using System.Threading.Tasks;

namespace Zenranix.Modeler.Analytics.DPA
{
    public interface IDPAClient
    {
        Task<string> SendAnalytics(string json);

        int ActiveRequestCount { get; }
    }
}
