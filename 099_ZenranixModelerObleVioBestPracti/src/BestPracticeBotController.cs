/*
 * Runs every detector over a project in parallel, records timing and analytics for the run, and
 * sorts the resulting recommendations through filters into active and user-suppressed sets, each
 * also indexed by document and by document object. PerformNewAnalysis stores the unfiltered result
 * in allRecommendations under analysisLock, then calls UpdateActiveRecommendations to rebuild the
 * derived sets under activeRecommendationsLock. Filter changes call UpdateActiveRecommendations
 * directly, re-filtering the stored result without running detectors again. Closing a project
 * empties the stored collections. Readers get whole immutable snapshots, since each field is
 * replaced rather than modified.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Linq;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot
{
    [Service]
    public class BestPracticeBotController : IBestPracticeBotController, InspectionIdHolder
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        private const string DETECTOR_FAILED_DURING_ASYNC_EXECUTION = "Best Practice Recommender Detector threw an exception during async execution";
        /// <summary>
        /// True when the last analysis that reached its end had a detector throw or was cancelled.
        /// </summary>
        public bool InspectionWasPartial { get; private set; }
        /// <summary>
        /// Stays Guid.Empty until an analysis reaches its end; runs that return early leave it
        /// unchanged.
        /// </summary>
        public Guid InspectionId { get; private set; } = Guid.Empty;
        public event Action? ActiveRecommendationsChanged;
        /// <summary>
        /// Serializes PerformNewAnalysis so two analyses never write allRecommendations or the
        /// inspection fields at once.
        /// </summary>
        private readonly object analysisLock = new object();
        /// <summary>
        /// Distinct, unfiltered output of the last accepted analysis; the filtered sets below are
        /// always derived from it.
        /// </summary>
        private IReadOnlyCollection<BestPracticeBotRecommendation> allRecommendations = ImmutableArray<BestPracticeBotRecommendation>.Empty;
        /// <summary>
        /// Guards the rebuild of the active and suppressed sets, which can be started both by an
        /// analysis and by any filter's FilterChanged event.
        /// </summary>
        private readonly object activeRecommendationsLock = new object();
        private IReadOnlyCollection<BestPracticeBotRecommendation> activeRecommendations = ImmutableArray<BestPracticeBotRecommendation>.Empty;
        /// <summary>
        /// A recommendation with locations in several documents is listed under each of them.
        /// </summary>
        private ImmutableDictionary<IDocument, ImmutableArray<BestPracticeBotRecommendation>> activeRecommendationsByDocument = ImmutableDictionary<IDocument, ImmutableArray<BestPracticeBotRecommendation>>.Empty;
        private ImmutableDictionary<IDocumentObject, ImmutableArray<BestPracticeBotRecommendation>> activeRecommendationsByDocumentObject = ImmutableDictionary<IDocumentObject, ImmutableArray<BestPracticeBotRecommendation>>.Empty;
        private IReadOnlyCollection<BestPracticeBotRecommendation> suppressedRecommendations = ImmutableArray<BestPracticeBotRecommendation>.Empty;
        private ImmutableDictionary<IDocument, ImmutableArray<BestPracticeBotRecommendation>> suppressedRecommendationsByDocument = ImmutableDictionary<IDocument, ImmutableArray<BestPracticeBotRecommendation>>.Empty;
        private ImmutableDictionary<IDocumentObject, ImmutableArray<BestPracticeBotRecommendation>> suppressedRecommendationsByDocumentObject = ImmutableDictionary<IDocumentObject, ImmutableArray<BestPracticeBotRecommendation>>.Empty;
        private readonly ITimestampProvider timestampProvider;
        private readonly IProjectManager projectManager;
        private readonly IEnumerable<IBestPracticeGarbageCollector> garbageCollectors;
        private readonly IBestPracticeBotAnalyticsManager analyticsManager;
        private readonly ICollection<IActiveRecommendationsFilter> activeRecommendationsFilters;
        private readonly IEnumerable<IBestPracticeBotDetector> detectors;

        public BestPracticeBotController(IEnumerable<IBestPracticeBotDetector> detectors, IBestPracticeBotAnalyticsManager analyticsManager,
            ITimestampProvider timestampProvider, IProjectManager projectManager,
            IEnumerable<IActiveRecommendationsFilter> activeRecommendationsFilters,
            IEnumerable<IBestPracticeGarbageCollector> garbageCollectors)
        {
            this.detectors = detectors;
            this.analyticsManager = analyticsManager;
            this.timestampProvider = timestampProvider;
            this.projectManager = projectManager;
            this.garbageCollectors = garbageCollectors;
            // Copied to an array once, so the subscriptions below and every later All and
            // Aggregate pass use the same filters.
            this.activeRecommendationsFilters = activeRecommendationsFilters.ToArray();
            projectManager.ProjectClosed += this.OnProjectClosed;
            foreach (var filter in this.activeRecommendationsFilters) 
            {
                // A filter change re-filters the stored result, so it takes effect without a new
                // analysis.
                filter.FilterChanged += this.UpdateActiveRecommendations;
            }
        }

        /// <summary>
        /// When the application is exiting, the change event is not raised.
        /// </summary>
        private void OnProjectClosed(IProject project, bool exiting)
        {
            allRecommendations = ImmutableArray<BestPracticeBotRecommendation>.Empty;
            activeRecommendations = ImmutableArray<BestPracticeBotRecommendation>.Empty;
            suppressedRecommendations = ImmutableArray<BestPracticeBotRecommendation>.Empty;
            activeRecommendationsByDocument = ImmutableDictionary<IDocument, ImmutableArray<BestPracticeBotRecommendation>>.Empty;
            activeRecommendationsByDocumentObject = ImmutableDictionary<IDocumentObject, ImmutableArray<BestPracticeBotRecommendation>>.Empty;
            if(!exiting)
                ActiveRecommendationsChanged?.Invoke();
        }

        /// <summary>
        /// Rebuilt on each access, concatenating each detector's best practices in detector order.
        /// </summary>
        public IReadOnlyCollection<BestPractice> BestPractices => detectors
            .SelectMany(d => d.BestPractices)
            .ToImmutableArray();

        /// <summary>
        /// Returns an empty result, leaving the stored state as it was, when the project changed
        /// during detection or the parallel query failed as a whole.
        /// </summary>
        public BestPracticeBotResult PerformNewAnalysis(BestPracticeBotContext context) 
        {
            lock (analysisLock)
            {
                

                var stopwatch = new Stopwatch();
                stopwatch.Start();

                // Created up front so every analytics call for this run carries the same id; it is
                // published to InspectionId only at the end.
                var currentInspectionId = Guid.NewGuid();
                context.Progress.ReportMessage("Analyzing...");

                // Concurrent bags because the detector lambdas run on several threads at once.
                var exceptions = new ConcurrentBag<Exception>();
                var failingBestPracticeCodes = new ConcurrentBag<string>();
                try
                {
                    // AsOrdered keeps output in detector order despite parallel execution, and
                    // Distinct drops recommendations that more than one detector produced.
                    var recommendations = Common.ResolveCache.Instance.WithCache(context.Project, () => detectors
                        .AsParallel().AsOrdered().SelectMany(d =>
                        {
                            // Once cancellation is seen, detectors not yet started contribute
                            // nothing; detectors already running are not stopped.
                            if(context.Progress.IsInspectionCancelled)
                                return Enumerable.Empty<BestPracticeBotRecommendation>();

                            try
                            {
                                // ToArray forces the detector's work inside this try, so
                                // exceptions raised while its results are enumerated are caught
                                // here too.
                                return d.DetectRecommendations(context).ToArray();
                            }
                            catch (Exception e)
                            {
                                // The detector's whole output is dropped and each of its best
                                // practice codes is recorded as failing, so analytics attribute
                                // the failure to all of them.
                                exceptions.Add(e);
                                foreach (var code in d.BestPractices.Select(bp => bp.Code))
                                {
                                    failingBestPracticeCodes.Add(code);
                                }

                                return Enumerable.Empty<BestPracticeBotRecommendation>();
                            }
                        }).Distinct()
                    .ToImmutableArray());

                    // When PerformNewAnalysis is called at the start of a new session (such as e.g. BSON Save/Branch operations),
                    // then our project instance might have changed while we were awaiting.
                    // In that case, we cannot use it, though we do know there will be a new event coming with the new project.
                    if (projectManager.Project != context.Project)
                        return BestPracticeBotResult.Empty;
                    // Written only after the project check, so results for a replaced project are
                    // never stored.
                    allRecommendations = recommendations;
                }
                catch (AggregateException ex)
                {
                    // Detector exceptions are caught inside the query, so this handles failures
                    // PLINQ raises around them; state stays unchanged.
                    LoggerUtil.ErrorException(logger, "Performance bot analysis failed unexpectedly", ex);
                    return BestPracticeBotResult.Empty;
                }
                var now = timestampProvider.Now;
                // Example: one detector throws, so the run counts as partial even if the rest
                // succeed, and garbage collection below is skipped.
                bool wasInterrupted = exceptions.Any() || context.Progress.IsInspectionCancelled;
                // Counts are taken from the unfiltered result, before any active or suppressed
                // split.
                var bestPracticeCount = CalculateBestPracticeCount(allRecommendations);

                if (exceptions.Any())
                {
                    var aggregateException = new AggregateException(exceptions);
                    LogAggregateException(aggregateException);
                    analyticsManager.LogInspectionFinishedWithException(
                        stopwatch.ElapsedMilliseconds,
                        currentInspectionId,
                        now,
                        context.RunKind,
                        aggregateException,
                        failingBestPracticeCodes,
                        bestPracticeCount);
                }
                else
                {
                    // With no exceptions, the run is logged as finished or cancelled according to
                    // the progress's cancellation reason.
                    var finishedOrCancelled = context.Progress.CancelledReason.From();
                    analyticsManager.LogInspectionFinished(
                        stopwatch.ElapsedMilliseconds,
                        currentInspectionId,
                        now,
                        context.RunKind,
                        finishedOrCancelled,
                        bestPracticeCount);
                }

                // Test runs skip logging each newly detected recommendation.
                if (AreRecommendationDetailsRequiredForAnalytics(context.RunKind))
                    analyticsManager.LogNewlyDetectedRecommendations(allRecommendations, currentInspectionId, now);

                InspectionId = currentInspectionId;
                InspectionWasPartial = wasInterrupted;
            }

            // Called after releasing analysisLock; it takes its own lock to rebuild the filtered
            // sets.
            UpdateActiveRecommendations();

            // Collectors receive the full set only from runs where no detector failed and no
            // cancellation occurred.
            if (!InspectionWasPartial)
            {
                garbageCollectors.ForEach(collector => collector.Collect(allRecommendations));
            }


            // Returns the active snapshot, not the unfiltered result.
            return new BestPracticeBotResult(activeRecommendations, InspectionWasPartial);
        }

        /// <summary>
        /// Each recommendation is rebuilt keeping only locations that every filter includes, then
        /// classified by CombineFilterResults; Hidden ones land in neither list because only the
        /// Active and UserSuppressed keys are read, and a missing key yields an empty sequence.
        /// </summary>
        private void UpdateActiveRecommendations()
        {
            lock (activeRecommendationsLock)
            {
                var recommendations = allRecommendations
                    .Select(p => BestPracticeBotRecommendation.CreateBuilder()
                        .FromRecommendationWithoutLocations(p)
                        .WithFilteredLocations(
                            p.NonFilteredLocations,
                            loc => activeRecommendationsFilters.All(filter => filter.ShouldInclude(loc)))
                        .Build())
                    .Select(rec => new { Recommendation = rec, FilterResult = CombineFilterResults(rec) })
                    .ToLookup(rec => rec.FilterResult, rec => rec.Recommendation);
                // Recommendations keep their order from allRecommendations within each state.
                activeRecommendations = recommendations[RecommendationFilterState.Active].ToImmutableArray();
                suppressedRecommendations = recommendations[RecommendationFilterState.UserSuppressed].ToImmutableArray();

                // The per-document and per-object maps are rebuilt from the same snapshots, so all
                // views agree after the lock is released.
                activeRecommendationsByDocument = CreateLookup(activeRecommendations, byDocument);
                suppressedRecommendationsByDocument = CreateLookup(suppressedRecommendations, byDocument);

                activeRecommendationsByDocumentObject = CreateLookup(activeRecommendations, byDocumentObject);
                suppressedRecommendationsByDocumentObject = CreateLookup(suppressedRecommendations, byDocumentObject);

            }

            // Raised outside the lock, after all the fields have been replaced.
            ActiveRecommendationsChanged?.Invoke();
        }

        /// <summary>
        /// Only DocumentLocation entries count, and Distinct lists a recommendation once per
        /// document even when several of its locations point into it.
        /// </summary>
        private static readonly Func<BestPracticeBotRecommendation, IEnumerable<IDocument>> byDocument = 
            (rec) => rec.FilteredLocations.OfType<DocumentLocation>().Select(loc => loc.Document).Distinct();

        private static readonly Func<BestPracticeBotRecommendation, IEnumerable<IDocumentObject>> byDocumentObject = 
            (rec) => rec.FilteredLocations.OfType<DocumentLocation>().Select(loc => loc.Object).Distinct();

        /// <summary>
        /// Hidden outranks UserSuppressed, which outranks Active; with no filters the result is
        /// Active. Example: filters return UserSuppressed, Active, Hidden, giving Active to
        /// UserSuppressed, staying UserSuppressed, then Hidden. A later UserSuppressed cannot undo
        /// Hidden, since it only applies while current is Active.
        /// </summary>
        private RecommendationFilterState CombineFilterResults(BestPracticeBotRecommendation recommendation)
        {
            return this.activeRecommendationsFilters.Aggregate(RecommendationFilterState.Active, (current, filter) =>
            {
                var state = filter.GetRecommendationState(recommendation);
                if (state == RecommendationFilterState.Hidden)
                {
                    return RecommendationFilterState.Hidden;
                }
                if (state == RecommendationFilterState.UserSuppressed
                    && current == RecommendationFilterState.Active)
                {
                    return RecommendationFilterState.UserSuppressed;
                }
                return current;
            });
        }

        /// <summary>
        /// Flattens each recommendation into one pair per key and groups the pairs, so a
        /// recommendation with no keys appears under no entry.
        /// </summary>
        private static ImmutableDictionary<TElement, ImmutableArray<BestPracticeBotRecommendation>> CreateLookup<TElement>(IReadOnlyCollection<BestPracticeBotRecommendation> allRecommendations,
            Func<BestPracticeBotRecommendation, IEnumerable<TElement>> keySelector)
        {
            return allRecommendations
                .SelectMany(keySelector, (rec, key) => new { key, rec })
                .GroupBy(obj => obj.key, obj => obj.rec)
                .ToImmutableDictionary(g => g.Key, g => g.ToImmutableArray());
        }

        /// <summary>
        /// Reads without locking; because whole immutable snapshots are swapped in, callers never
        /// see a partly built collection.
        /// </summary>
        public IReadOnlyCollection<BestPracticeBotRecommendation> GetRecommendations() => activeRecommendations;
        public IReadOnlyCollection<BestPracticeBotRecommendation> GetSuppressedRecommendations() => suppressedRecommendations;

        /// <summary>
        /// Documents with no recommendations yield an empty array rather than a missing key.
        /// </summary>
        public IReadOnlyCollection<BestPracticeBotRecommendation> GetRecommendations(IDocument document) =>
            this.activeRecommendationsByDocument.GetValueOrDefault(document, ImmutableArray<BestPracticeBotRecommendation>.Empty);
        public IReadOnlyCollection<BestPracticeBotRecommendation> GetSuppressedRecommendations(IDocument document) =>
            this.suppressedRecommendationsByDocument.GetValueOrDefault(document, ImmutableArray<BestPracticeBotRecommendation>.Empty);

        public IReadOnlyCollection<BestPracticeBotRecommendation> GetRecommendations(IDocumentObject obj) =>
            this.activeRecommendationsByDocumentObject.GetValueOrDefault(obj, ImmutableArray<BestPracticeBotRecommendation>.Empty);

        public IReadOnlyCollection<BestPracticeBotRecommendation> GetSuppressedRecommendations(IDocumentObject obj) =>
            this.suppressedRecommendationsByDocumentObject.GetValueOrDefault(obj, ImmutableArray<BestPracticeBotRecommendation>.Empty);

        private static bool AreRecommendationDetailsRequiredForAnalytics(BestPracticeBotRunKind runKind)
        {
            return runKind != BestPracticeBotRunKind.Test;
        }

        /// <summary>
        /// Example: codes B, A, B give A with count 1 and B with count 2, sorted by code.
        /// </summary>
        private static List<BestPracticeBotBestPracticeCount> CalculateBestPracticeCount(IEnumerable<BestPracticeBotRecommendation> recommendationsFilteredOnlyByBestPractice)
        {

            return recommendationsFilteredOnlyByBestPractice.GroupBy(p => p.Code)
                .Select(group => new BestPracticeBotBestPracticeCount
                {
                    BestPracticeCode = group.Key,
                    Count = group.Count()
                })
                .OrderBy(p => p.BestPracticeCode)
                .ToList();
        }

        private static void LogAggregateException(AggregateException e)
        {
            // Flatten unwraps nested aggregate exceptions so every detector failure is logged at
            // one level.
            LoggerUtil.ErrorException(logger, DETECTOR_FAILED_DURING_ASYNC_EXECUTION, e.Flatten());
        }
    }
}
