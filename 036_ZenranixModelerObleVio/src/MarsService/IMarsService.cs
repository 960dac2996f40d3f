/*
 * Client contract for the prediction service. Predict takes an access token, a context, microflow
 * objects, flows and the flows that mark suggestion points, and returns suggestion items keyed by
 * flow; HealthCheck returns a bool.
 */
using System.Collections.Generic;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.ObleVio.MarsService.Model;

namespace Zenranix.Modeler.ObleVio.MarsService
{
    public interface IMarsService
    {
        Task<Dictionary<IMxFlow, IEnumerable<MarsSuggestionItem>>> Predict(
            string accessToken,
            ISuggestionContext context,
            IEnumerable<IMxObject> objects,
            IEnumerable<IMxFlow> flows,
            IReadOnlyList<IMxFlow> suggestionPoints,
            CancellationToken cancellationToken);

        Task<bool> HealthCheck(CancellationToken cancellationToken);
    }
}
