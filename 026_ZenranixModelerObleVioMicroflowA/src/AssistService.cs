/*
 * Keeps action suggestions for one microflow and turns them into recommendation bundles.
 * UpdateSuggestions clears the cache, tells the state object a call has started, asks the caller
 * for suggestions per suggestion point, fills the cache and then reports completion or failure.
 * GetRecommendations only reads the cache: it filters the cached items and expands each one into
 * bundles from the action recommendation factory. The constructor builds the state object around
 * this service and a new change detector, and passes the state's status events on to
 * AssistServiceStateUpdated. Each update cancels the token of the update before it, and a request
 * that ends by cancellation returns without reporting anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    /// <summary>
    /// Every open microflow has a single instance of AssistService. It is responsible for getting the
    /// suggested actions from MARS service. 
    /// </summary>
    internal class AssistService : IAssistService
    {
        /// <summary>
        /// Guards the cancel-and-replace of cancellationTokenSource, so two racing updates cannot
        /// both keep a live token.
        /// </summary>
        private readonly object _lock = new object();
        private readonly IMicroflowContextChangeDetector changeDetector;
        private readonly IMicroflowBase microflow;
        private readonly IMicroflowActionRecommendationFactory microflowActionRecommendationFactory;
        private readonly IMicroflowSuggestionCache microflowSuggestionCache;
        private readonly IObleVioSuggestionPointFinder suggestionPointFinder;
        private readonly ILogManager logManager;
        private readonly ISuggestionItemFilter suggestionItemFilter;
        private readonly IAssistServiceCaller assistServiceCaller;
        private readonly IAssistServiceState assistServiceState;
        /// <summary>
        /// Starts as a real source, so the first CreateCancellationToken and Dispose always find a
        /// non-null source to cancel.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

        public AssistService(IMicroflowBase microflow,
            IMicroflowActionRecommendationFactory microflowActionRecommendationFactory,
            IMicroflowSuggestionCache microflowSuggestionCache, 
            IObleVioSuggestionPointFinder suggestionPointFinder,
            ILogManager logManager, ISuggestionItemFilter suggestionItemFilter,
            IAssistServiceStateFactory assistServiceStateFactory,
            IAssistServiceCaller assistServiceCaller,
            IProjectManager projectManager, ITabbedEditorManager tabbedEditorManager)
        {
            this.microflow = microflow;
            this.microflowActionRecommendationFactory = microflowActionRecommendationFactory;
            this.microflowSuggestionCache = microflowSuggestionCache;
            this.suggestionPointFinder = suggestionPointFinder;
            this.logManager = logManager;
            this.suggestionItemFilter = suggestionItemFilter;
            this.assistServiceCaller = assistServiceCaller;
            // This service owns the detector and disposes it in Dispose; the detector is also
            // handed to the state, which refreshes when the microflow context changes.
            changeDetector = new MicroflowContextChangeDetector(microflow, projectManager);
            // The state's constructor reads Microflow through this instance, so the microflow
            // field must already be assigned before this line.
            assistServiceState = assistServiceStateFactory.Create(this, changeDetector, tabbedEditorManager);
            assistServiceState.AssistServiceStateUpdated += AssistServiceState_AssistServiceStateUpdated;
        }

        public IMicroflowBase Microflow => microflow;

        public event Action<AssistServiceStatus> AssistServiceStateUpdated;

        public async Task UpdateSuggestions()
        {
            try
            {
                // Cleared before the request, so suggestions from before an edit are not served
                // while the new request runs.
                microflowSuggestionCache.Invalidate();
                assistServiceState.MarsApiCallInitiated();
                // Cancels the token of any earlier request still in flight, so only the newest
                // request can reach PopulateCache.
                var cancellationToken = CreateCancellationToken();
                var suggestionPoints = suggestionPointFinder.GetSuggestionPoints();
                var recommendations = await assistServiceCaller.GetRecommendationsFromMars(microflow,
                    suggestionPoints, cancellationToken);
                // Reached only when the call was not cancelled and did not throw; otherwise the
                // cache stays empty after the Invalidate above.
                microflowSuggestionCache.PopulateCache(recommendations);
                assistServiceState.MarsApiCallCompleted();
            }
            catch (Exception e)
            {
                // Cancellation here means a newer update or Dispose took over, so no failure is
                // reported and nothing is logged.
                if (e is TaskCanceledException || e is OperationCanceledException)
                {
                    return;
                }

                // The state then starts pinging, unless its status is ApiReachable.
                assistServiceState.MarsApiCallFailed();
                LoggerUtil.ErrorException(logManager.GetCurrentClassLogger(), "Error while trying to get suggestions", e);
            }
        }

        public async Task Initialize()
        {
            await UpdateSuggestions();
        }
        /// <summary>
        /// Answers only from the cache, with no service call; a point with nothing cached yields an
        /// empty list. For example, two cached items for which the factory gives two and one
        /// recommendations produce three bundles, in item order.
        /// </summary>
        public IEnumerable<RecommendationBundle> GetRecommendations(ISuggestionPoint suggestionPoint)
        {
            var marsSuggestionItems = GetSuggestionsFromCache(suggestionPoint);

            var recommendations = ConvertToRecommendations(suggestionPoint, marsSuggestionItems);

            return recommendations;
        }

        /// <summary>
        /// Unsubscribes before disposing the state, so the state cannot call back into a service
        /// being torn down. The last step cancels any request still pending.
        /// </summary>
        public void Dispose()
        {
            assistServiceState.AssistServiceStateUpdated -= AssistServiceState_AssistServiceStateUpdated;
            assistServiceState.Dispose();
            changeDetector.Dispose();

            cancellationTokenSource?.Cancel();
            cancellationTokenSource?.Dispose();
        }

        private void AssistServiceState_AssistServiceStateUpdated(AssistServiceStatus assistServiceStatus)
        {
            // When offline, cached suggestions are dropped, so GetRecommendations returns nothing
            // until a later update succeeds.
            if (assistServiceStatus == AssistServiceStatus.Offline)
            {
                microflowSuggestionCache.Invalidate();
            }

            AssistServiceStateUpdated?.Invoke(assistServiceStatus);
        }
        private IEnumerable<RecommendationBundle> CreateRecommendationBundles(ISuggestionPoint suggestionPoint,
            MarsSuggestionItem marsSuggestionItem)
        {
            var microflowRecommendations = microflowActionRecommendationFactory.Create(suggestionPoint, marsSuggestionItem.MxObject);
            return microflowRecommendations
                .Select(rec => new RecommendationBundle(marsSuggestionItem, rec));
        }

        private List<RecommendationBundle> ConvertToRecommendations(ISuggestionPoint suggestionPoint, 
            IEnumerable<MarsSuggestionItem> marsSuggestionItems)
        {
            return marsSuggestionItems
                .SelectMany(item => CreateRecommendationBundles(suggestionPoint, item))
                .ToList();
        }

        private IEnumerable<MarsSuggestionItem> GetSuggestionsFromCache(ISuggestionPoint suggestionPoint)
        {
            // A null from the cache becomes an empty list, so the filter and SelectMany always get
            // a sequence.
            var suggestionItems = microflowSuggestionCache.GetSuggestions(suggestionPoint) ?? new List<MarsSuggestionItem>();
            return suggestionItemFilter.Filter(suggestionItems);
        }

        private CancellationToken CreateCancellationToken()
        {
            // Cancelling the old source and creating the new one happen as one step under the
            // lock.
            lock (_lock)

            {
                // The replaced source is cancelled here but not disposed.
                cancellationTokenSource?.Cancel();
                cancellationTokenSource = new CancellationTokenSource();
                return cancellationTokenSource.Token;
            }
        }
    }
}
