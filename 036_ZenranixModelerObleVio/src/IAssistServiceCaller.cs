/*
 * Contract that requests suggestions for several suggestion points of one microflow in a single
 * call, returning them keyed by point and honouring cancellation.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MarsService.Model;

namespace Zenranix.Modeler.ObleVio
{
    public interface IAssistServiceCaller
    {
        Task<Dictionary<ISuggestionPoint, IEnumerable<MarsSuggestionItem>>> GetRecommendationsFromMars(
            IMicroflowBase microflow,
            IReadOnlyList<ISuggestionPoint> suggestionPoints,
            CancellationToken cancellationToken);
    }
}
