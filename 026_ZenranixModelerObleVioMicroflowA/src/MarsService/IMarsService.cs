/*
 * Contract for the Mars prediction service. Predict takes a token, a context, objects, flows and
 * the flows used as suggestion points, and returns suggestion items keyed by flow; HealthCheck
 * returns a bool, and both can be cancelled.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService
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
