/*
 * Keeps a per-microflow cache of suggestions current and turns cached entries into recommendation
 * bundles when asked for a suggestion point. UpdateSuggestions clears the cache and reports a
 * started call to the state object. It cancels any earlier request through a fresh token, asks the
 * caller for suggestions at the finder's points, then fills the cache and reports completion. A
 * cancelled request returns quietly; any other exception is reported as a failed call and logged.
 * The state object is built in the constructor with this service and a change detector, and its
 * status events are relayed outward, with Offline also clearing the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.ActionRecommendations;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.ObleVio
{
    internal class AssistService : IAssistService, IDisposable
    {
        /// <summary>
        /// Serialises the cancel-and-replace of cancellationTokenSource in CreateCancellationToken.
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
        /// Holds the token source of the most recent UpdateSuggestions call; it is replaced on each
        /// call, so only the latest request keeps an uncancelled token.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

        public AssistService(IMicroflowBase microflow, IMicroflowActionRecommendationFactory microflowActionRecommendationFactory,
            IMicroflowSuggestionCache microflowSuggestionCache, IObleVioSuggestionPointFinder suggestionPointFinder, ILogManager logManager, ISuggestionItemFilter suggestionItemFilter,
            IAssistServiceStateFactory assistServiceStateFactory, IAssistServiceCaller assistServiceCaller, IProjectManager projectManager)
        {
            this.microflow = microflow;
            this.microflowActionRecommendationFactory = microflowActionRecommendationFactory;
            this.microflowSuggestionCache = microflowSuggestionCache;
            this.suggestionPointFinder = suggestionPointFinder;
            this.logManager = logManager;
            this.suggestionItemFilter = suggestionItemFilter;
            this.assistServiceCaller = assistServiceCaller;
            // The change detector is created here rather than injected, so this service owns it
            // and disposes it in Dispose.
            this.changeDetector = new MicroflowContextChangeDetector(microflow, projectManager);
            // The state object receives this service, which AssistServiceState uses to start
            // UpdateSuggestions on ping success, sign-in and context changes.
            this.assistServiceState = assistServiceStateFactory.Create(this, changeDetector);
            this.assistServiceState.AssistServiceStateUpdated += AssistServiceState_AssistServiceStateUpdated;
        }

        public event Action<AssistServiceStatus> AssistServiceStateUpdated;

        public async Task UpdateSuggestions()
        {
            try
            {
                // Clearing first means GetRecommendations stops serving the previous results while
                // the new request runs, and the cache stays empty if the request fails.
                microflowSuggestionCache.Invalidate();
                assistServiceState.MarsApiCallInitiated();
                // Cancels the previous in-flight request before starting this one; that earlier
                // call then throws a cancellation and leaves through the early return below
                // without touching the state.
                var cancellationToken = CreateCancellationToken();
                var suggestionPoints = suggestionPointFinder.GetSuggestionPoints();
                var suggestions = await assistServiceCaller.GetRecommendationsFromMars(microflow, suggestionPoints, cancellationToken);
                microflowSuggestionCache.PopulateCache(suggestions);
                assistServiceState.MarsApiCallCompleted();
            }
            catch (Exception e)
            {
                // A cancelled request was superseded by a newer call or ended by Dispose, so it
                // reports no failure and logs nothing.
                if (e is TaskCanceledException || e is OperationCanceledException) return;

                // Reporting the failure lets the state switch to ApiCallFailure and start pinging.
                assistServiceState.MarsApiCallFailed();
                logManager.GetCurrentClassLogger().ErrorException("Error while trying to get suggestions", e);
            }
        }

        public async Task Initialize()
        {
            // Initialisation is just a first full update.
            await UpdateSuggestions();
        }

        public IEnumerable<RecommendationBundle> GetRecommendations(ISuggestionPoint suggestionPoint)
        {
            var marsItems = GetSuggestionsFromCache(suggestionPoint);
            // Filtered cache entries are expanded into bundles; an empty or missing cache entry
            // yields an empty list.
            return ConvertToRecommendations(suggestionPoint, marsItems);
        }

        public void Dispose()
        {
            assistServiceState.AssistServiceStateUpdated -= AssistServiceState_AssistServiceStateUpdated;
            assistServiceState.Dispose();
            changeDetector.Dispose();
            // Cancels a pending request so its continuation ends through the cancellation check in
            // UpdateSuggestions.
            cancellationTokenSource?.Cancel();
            cancellationTokenSource?.Dispose();
        }

        private void AssistServiceState_AssistServiceStateUpdated(AssistServiceStatus assistServiceStatus)
        {
            // Offline clears the cache so no stale suggestions are offered while the service
            // cannot refresh them.
            if (assistServiceStatus == AssistServiceStatus.Offline)
            {
                microflowSuggestionCache.Invalidate();
            }

            AssistServiceStateUpdated?.Invoke(assistServiceStatus);
        }

        private IEnumerable<RecommendationBundle> CreateRecommendationBundles(ISuggestionPoint suggestionPoint, MarsSuggestionItem marsSuggestionItem)
        {
            // One suggestion item can produce zero or more recommendations, each paired with the
            // item it came from.
            return microflowActionRecommendationFactory.Create(suggestionPoint, marsSuggestionItem.MxObject)
                .Select(rec => new RecommendationBundle(marsSuggestionItem, rec));
        }

        private List<RecommendationBundle> ConvertToRecommendations(ISuggestionPoint suggestionPoint, IEnumerable<MarsSuggestionItem> marsSuggestionItems)
        {
            // ToList materialises the bundles now, so the factory runs once per call instead of on
            // every enumeration.
            return marsSuggestionItems.SelectMany(item => CreateRecommendationBundles(suggestionPoint, item))
                .ToList();
        }

        private IEnumerable<MarsSuggestionItem> GetSuggestionsFromCache(ISuggestionPoint suggestionPoint)
        {
            // A null cache result becomes an empty list, so the filter always receives a sequence.
            var items = microflowSuggestionCache.GetSuggestions(suggestionPoint) ?? new List<MarsSuggestionItem>();
            return suggestionItemFilter.Filter(items);
        }

        private CancellationToken CreateCancellationToken()
        {
            lock (_lock)
            {
                // The old source is cancelled before being replaced, so at most one request holds
                // a live token.
                cancellationTokenSource?.Cancel();
                cancellationTokenSource = new CancellationTokenSource();
                return cancellationTokenSource.Token;
            }
        }
    }
}
