using System.Collections.Generic;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.ObleVio.MarsService.Model;

namespace Zenranix.Modeler.ObleVio.MarsService
{
    /// <summary>
    /// Same operations as IMarsService, but without a token parameter, so supplying the token is
    /// left to the implementation.
    /// </summary>
    public interface IMarsServiceProxy
    {
        /// <summary>
        /// Produce simple microflow activity predictions.
        /// </summary>
        /// <param name="context">The context of the suggestions, e.g. the parameters and/or callers.</param>
        /// <param name="objects">The microflow activities to consider for predictions.</param>
        /// <param name="flows">The sequence flows to consider for predictions.</param>
        /// <param name="suggestionPoints">The points within the microflow for which ObleVio gives suggestions.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<Dictionary<IMxFlow, IEnumerable<MarsSuggestionItem>>> Predict(
            ISuggestionContext context,
            IEnumerable<IMxObject> objects,
            IEnumerable<IMxFlow> flows,
            IReadOnlyList<IMxFlow> suggestionPoints,
            CancellationToken cancellationToken);

        /// <summary>
        /// Health check
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        Task<bool> HealthCheck(CancellationToken cancellationToken);
    }
}
