/*
 * Collects context for a microflow, asks the Mars proxy for predictions and maps them back onto
 * suggestion points. It walks the model from the given points, gathers the microflow's parameter
 * types and the callers found in referencing documents, then sends objects, flows and the points'
 * flow ids to Predict. ProcessMarsResponse keys the predictions by suggestion point, sorted by
 * descending probability. An empty dictionary comes back when there are no points, when the walk
 * finds no objects or no flows, or when the prediction is empty. Cancellation is checked between
 * the slow steps.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MarsService;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio
{
    [Service]
    internal class AssistServiceCaller : IAssistServiceCaller
    {
        private readonly IMarsServiceProxy marsServiceProxy;
        private readonly IModelWalker modelWalker;
        private readonly IBackgroundReferencesFinder backgroundReferencesFinder;

        public AssistServiceCaller(IMarsServiceProxy marsServiceProxy, IModelWalker modelWalker, IBackgroundReferencesFinder backgroundReferencesFinder)
        {
            this.marsServiceProxy = marsServiceProxy;
            this.modelWalker = modelWalker;
            this.backgroundReferencesFinder = backgroundReferencesFinder;
        }

        public async Task<Dictionary<ISuggestionPoint, IEnumerable<MarsSuggestionItem>>> GetRecommendationsFromMars(
            IMicroflowBase microflow, IReadOnlyList<ISuggestionPoint> suggestionPoints, CancellationToken cancellationToken)
        {
            var result = new Dictionary<ISuggestionPoint, IEnumerable<MarsSuggestionItem>>();
            if (suggestionPoints.Count == 0) return result;

            var traverseResult = modelWalker.Walk(microflow, suggestionPoints);
            if (traverseResult.Objects.Count == 0 || traverseResult.Flows.Count == 0) return result;

            var microflowParameters = microflow.GetParameters();
            // Parameters without a type are dropped and the rest are unwrapped from the nullable
            // result of GetMxType.
            var parameters = microflowParameters
                .Select(mp => mp.GetMxType())
                .Where(mx => mx != null)
                .Select(mx => mx.Value).ToList();

            // Throws OperationCanceledException before the reference search starts; AssistService
            // treats this as a superseded request.
            cancellationToken.ThrowIfCancellationRequested();

            var referencingDocuments = await backgroundReferencesFinder.FindReferencingDocuments(microflow, cancellationToken);
            var mxCallers = referencingDocuments.GetMxCallers().ToList();
            var suggestionContext = new SuggestionContext(parameters, mxCallers);

            cancellationToken.ThrowIfCancellationRequested();

            // The flow ids of every mapped suggestion point are sent, so predictions can be
            // matched back by flow.
            var marsResult = await marsServiceProxy.Predict(suggestionContext, traverseResult.Objects, traverseResult.Flows, traverseResult.SuggestionPointFlowIdMapping.Values.ToList(), cancellationToken);
            if (marsResult.Count == 0)
            {
                return result;
            }
            return ProcessMarsResponse(marsResult, traverseResult, suggestionPoints);
        }


        private static Dictionary<ISuggestionPoint, IEnumerable<MarsSuggestionItem>> ProcessMarsResponse(IReadOnlyDictionary<IMxFlow, IEnumerable<MarsSuggestionItem>> marsResult,
            TraverseResult traverseResult, IReadOnlyList<ISuggestionPoint> suggestionPoints)
        {
            var result = new Dictionary<ISuggestionPoint, IEnumerable<MarsSuggestionItem>>();

            // Points that the walk did not map to a flow are skipped.
            foreach (var suggestionPoint in suggestionPoints.Where(sp => traverseResult.SuggestionPointFlowIdMapping.ContainsKey(sp)))
            {
                var flowId = traverseResult.SuggestionPointFlowIdMapping[suggestionPoint];
                // The mapped value is used as the IMxFlow key into the prediction result; flows
                // without a prediction are skipped.
                if (marsResult.ContainsKey(flowId))
                {
                    // Materialising once lets Any and the sort reuse the same items without
                    // enumerating the proxy's sequence twice.
                    var marsItems = marsResult[flowId].ToList();
                    if (marsItems.Any())
                    {
                        // Points with no items get no entry at all. The ordering is deferred and
                        // runs when the entry is read; probabilities 0.2, 0.7 and 0.5 come out as
                        // 0.7, 0.5, 0.2.
                        result.Add(suggestionPoint, (IEnumerable<MarsSuggestionItem>)marsItems.OrderByDescending(x => x.Probability));
                    }
                }
            }

            return result;
        }
    }
}
