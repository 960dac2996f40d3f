/*
 * Mirrors IMarsService, except that Predict takes no access token argument; it returns suggestion
 * items keyed by flow, and HealthCheck returns a bool.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService
{
    public interface IMarsServiceProxy
    {
        Task<Dictionary<IMxFlow, IEnumerable<MarsSuggestionItem>>> Predict(
            ISuggestionContext context,
            IEnumerable<IMxObject> objects,
            IEnumerable<IMxFlow> flows,
            IReadOnlyList<IMxFlow> suggestionPoints,
            CancellationToken cancellationToken);

        Task<bool> HealthCheck(CancellationToken cancellationToken);
    }
}
