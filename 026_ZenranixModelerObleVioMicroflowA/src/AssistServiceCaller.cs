/*
 * Builds a request to the recommendation service for one microflow and maps the answer back to
 * suggestion points. The model walker turns the microflow and points into objects, flows and a
 * point-to-flow mapping. Parameter types and calling documents form the context, and the proxy
 * returns suggestions per flow, which are re-keyed by suggestion point. Empty input at any stage
 * returns an empty dictionary without a service call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    [ServiceAttribute]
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
            IMicroflowBase microflow,
            IReadOnlyList<ISuggestionPoint> suggestionPoints,
            CancellationToken cancellationToken)
        {
            var result =
                new Dictionary<ISuggestionPoint, IEnumerable<MarsSuggestionItem>>();

            // With no points there is no model walk and no network call.
            if (suggestionPoints.Count == 0)
            {
                return result;
            }
            var traverseResult = modelWalker.Walk(microflow, suggestionPoints);
            // Both objects and flows are required; if either list is empty the service is not
            // called.
            if (traverseResult.Objects.Count == 0 || traverseResult.Flows.Count == 0)
            {
                return result;
            }

            var microflowParameters = microflow.GetParameters();
            // Parameters whose GetMxType has no value are dropped. For example, three parameters,
            // one without a type, give two entries.
            var parameters = microflowParameters
                .Select(mp => mp.GetMxType())
                .Where(mx => mx.HasValue)
                .Select(mx => mx.Value)
                .ToList();

            // Checked before the background reference search and again before Predict, so an
            // update that has been superseded stops before the costlier steps.
            cancellationToken.ThrowIfCancellationRequested();
            var referencingDocuments = await backgroundReferencesFinder.FindReferencingDocuments(microflow, cancellationToken);
            var callers = referencingDocuments
                .GetMxCallers()
                .ToList();
            var context = new SuggestionContext(
                parameters: parameters,
                callers: callers);
            cancellationToken.ThrowIfCancellationRequested();
            // Only the flows mapped from suggestion points are sent as places to predict.
            var marsResult = await marsServiceProxy.Predict(context, traverseResult.Objects, traverseResult.Flows, traverseResult.SuggestionPointFlowIdMapping.Values.ToList(), cancellationToken);
            if (marsResult.Count == 0)
            {
                return result;
            }

            return ProcessMarsResponse(marsResult, traverseResult, suggestionPoints);
        }

        private static Dictionary<ISuggestionPoint, IEnumerable<MarsSuggestionItem>> ProcessMarsResponse(
            IReadOnlyDictionary<IMxFlow, IEnumerable<MarsSuggestionItem>> marsResult,
            TraverseResult traverseResult, 
            IReadOnlyList<ISuggestionPoint> suggestionPoints)
        {
            var returnResult = new Dictionary<ISuggestionPoint, IEnumerable<MarsSuggestionItem>>();
            // Points that the walker did not map are skipped. The others are added in the order of
            // suggestionPoints.
            foreach (var suggestionPoint in suggestionPoints.Where(sp => traverseResult.SuggestionPointFlowIdMapping.ContainsKey(sp)))
            {
                var flow = traverseResult.SuggestionPointFlowIdMapping[suggestionPoint];
                if (marsResult.ContainsKey(flow))
                {
                    var actualSuggestions = marsResult[flow].ToList();
                    // Points with no suggestions get no entry at all, rather than an empty list.
                    if (actualSuggestions.Any())
                    {
                        // Sorted by Probability, highest first: 0.2, 0.7 and 0.5 come out as 0.7,
                        // 0.5, 0.2.
                        returnResult.Add(suggestionPoint, actualSuggestions.OrderByDescending(x => x.Probability));
                    }
                }
            }

            return returnResult;
        }
    }
}
