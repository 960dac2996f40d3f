/*
 * Runs a set of static-analysis detectors over a project and filters what they report through a
 * lazily created suppression checker and a persisted suppression state. It keeps the filtered
 * results in a per-document lookup in shared controller state. GetRecommendations collects usages
 * and runs the detectors in parallel while reporting progress. It then removes suppressed results,
 * replaces the cache, logs analytics and raises ActiveRecommendationsChanged on the GUI thread.
 * GetCachedRecommendationsByDocument and FilterRecommendations return empty until the suppression
 * checker exists, which in this class is first forced by GetRecommendations. FixAsync applies a
 * fixer and wraps single-document fixes in one updater transaction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.ObleVio.PerformanceBot;
using Zenranix.Modeler.ObleVio.PerformanceBot.Analytics;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;
using System.Diagnostics;
using Zenranix.Modeler.Analytics;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis
{
    [Service]
    public class StaticCodeAnalysisController : IStaticCodeAnalysisController, InspectionIdHolder
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly IGuiThreadExecutor guiThreadExecutor;
        /// <summary>
        /// Holds the inspection id and the per-document cache; the cache is replaced on every
        /// analysis run and cleared by ResetCache.
        /// </summary>
        private readonly PerformanceBotControllerState state;
        private readonly IPerformanceBotAnalyticsManager analyticsManager;
        private readonly ICodeDescriptionsHolder codeDescriptionsHolder;
        private readonly ISuppressStatePersistenceController suppressStatePersistenceController;
        private readonly ITimestampProvider timestampProvider;

        private IEnumerable<IStaticCodeAnalysisDetector> Detectors { get; }

        /// <summary>
        /// Creates the checker on first access to Value, and IsValueCreated lets other methods tell
        /// whether settings have been loaded yet.
        /// </summary>
        private Lazy<IPerformanceBotSuppressionChecker> SuppressionChecker { get; }

        public StaticCodeAnalysisController(IEnumerable<IStaticCodeAnalysisDetector> detectors,
                                            IPerformanceBotSuppressionCheckerFactory factory,
                                            IGuiThreadExecutor guiThreadExecutor,
                                            IPerformanceBotAnalyticsManagerFactory analyticsManager,
                                            ICodeDescriptionsHolder codeDescriptionsHolder,
                                            ISuppressStatePersistenceController suppressStatePersistenceController,
                                            ITimestampProvider timestampProvider)
        {
            Detectors = detectors;
            // The factory is passed as a method group, so it is not invoked until the checker's
            // Value is first read.
            SuppressionChecker = new Lazy<IPerformanceBotSuppressionChecker>(factory.Create);
            this.guiThreadExecutor = guiThreadExecutor;
            this.codeDescriptionsHolder = codeDescriptionsHolder;
            this.suppressStatePersistenceController = suppressStatePersistenceController;
            this.timestampProvider = timestampProvider;
            this.analyticsManager = analyticsManager.Create();
            state = new PerformanceBotControllerState();
        }
        
        /// <summary>
        /// ToDictionary throws if two detectors share a Code; it is rebuilt on every call.
        /// </summary>
        private IDictionary<string, string> MapCodeToCodeDescription() =>
            Detectors.ToDictionary(d => d.Code, d => d.CodeDescription);

        private IDictionary<string, string> MapCodeToDocumentationUrl() =>
            Detectors.ToDictionary(d => d.Code, d => d.DocumentationUrl);

        /// <summary>
        /// Detectors A and B in group G1 and C in G2 give {G1: [A, B], G2: [C]}; the inner
        /// sequences are lazy selections over each group.
        /// </summary>
        private IDictionary<PerformanceBotCodeGroup, IEnumerable<string>> MapGroupToCodes() =>
            Detectors.GroupBy(d => d.CodeGroup)
                     .ToDictionary(g => g.Key, g => g.Select(d => d.Code));

        public Guid InspectionId => state.InspectionId;

        public IReadOnlyDictionary<string, string> CodeDescriptions => codeDescriptionsHolder.CodeDescriptions;

        /// <summary>
        /// Builds a new dictionary on every access rather than caching it.
        /// </summary>
        public IReadOnlyDictionary<string, string> DocumentationUrls =>
            new ReadOnlyDictionary<string, string>(MapCodeToDocumentationUrl());

        public IReadOnlyDictionary<PerformanceBotCodeGroup, IEnumerable<string>> GroupCodes =>
            new ReadOnlyDictionary<PerformanceBotCodeGroup, IEnumerable<string>>(MapGroupToCodes());

        /// <summary>
        /// Fetch recommendations from the cache for a specified document, if they exist.
        /// </summary>
        /// <param name="doc">The document</param>
        public Option<IEnumerable<PerformanceBotRecommendation>> GetCachedRecommendationsByDocument(IDocumentObject doc)
        {
            // All three conditions are required, so nothing is returned while the suppression
            // checker is uncreated, even if a cache exists.
            if (state.Cache.HasValue
                && state.Cache.Value.Contains(doc)
                && SuppressionChecker.IsValueCreated)
            {
                // After location filtering, a recommendation cached under doc may no longer point
                // at it, so it is rechecked against doc. Persisted suppressions are removed too,
                // and Distinct collapses entries the lookup holds twice for one document. The
                // query is lazy and runs when the caller enumerates it.
                return Option.From(state.Cache.Value[doc]
                                   .Where(p => !SuppressionChecker.Value.IsSuppressed(p))
                                   .Select(p => SuppressionChecker.Value.FilterLocations(p))
                                   .Where(p => p.FilteredLocations.Any(l => (l as DocumentLocation)?.Object == doc))
                                   .Where(p => !suppressStatePersistenceController.IsSuppressed(p))
                                   .Distinct());
            }
            else
            {
                return Option.Empty<IEnumerable<PerformanceBotRecommendation>>();
            }
        }

        public StaticCodeAnalysisResult GetRecommendations(IProject project, IProgressInfo progress)
        {
            // Usages are collected once and shared by every detector through the context.
            var usages = project.CollectUsages();
            return GetRecommendations(new StaticCodeAnalysisContext(project, usages, progress));
        }

        public Task<StaticCodeAnalysisFixResult> FixAsync(IStaticCodeAnalysisFixer fixer,
                                                          PerformanceBotRecommendation recommendation,
                                                          IUpdater updater)
        {
            StaticCodeAnalysisFixResult result;
            // Materialized so that the count check and the updater see the same fixed list.
            var intendedDocs = fixer.DocumentsToUndo(recommendation).ToList();
            // A single document with an auto single-document fixer is wrapped in one updater transaction so
            // the fix becomes a single undo step. Every other case must be a multi-document fixer,
            // which handles its own undo; anything else throws.
            if (intendedDocs.Count() == 1 && fixer.UndoMode == FixerUndoMode.AutoSingleDocument)
            {
                // Placeholder that the updater callback replaces with the real fix result.
                result = new StaticCodeAnalysisFixResult("");
                updater.UpdateDocuments(fixer.Description, intendedDocs, fixer.Description, _ =>
                {
                    result = fixer.Fix(recommendation);
                },
                    save: true,
                    info: null);
                // The fix runs synchronously, and the task is already completed when returned.
                return Task.FromResult(result);
            }
            else
            {
                // Reaching here with anything but a multi-document fixer throws.
                AssertUndoMode(FixerUndoMode.MultiDocument, fixer.UndoMode);
            }
            // Multi-document fixers run without an updater transaction.
            return Task.FromResult(fixer.Fix(recommendation));
        }
        
        private static void AssertUndoMode(FixerUndoMode expected, FixerUndoMode fixerUndoMode)
        {
            // Thrown when a single-document fixer would touch zero or several documents, or a
            // non-multi-document fixer reaches this path.
            if (expected != fixerUndoMode)
                throw new System.InvalidOperationException($"The fixer is built for undo mode {fixerUndoMode} but is being used with {expected}");
        }

        private StaticCodeAnalysisResult GetRecommendations(StaticCodeAnalysisContext context)
        {
            var currentProgress = 0;
            // Counts every detector, including ones skipped by suppression below, so the final
            // reported count stays below the total when any are skipped.
            var progressTotal = Detectors.Count();
            var progressLocker = new object();
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            context.Progress?.ReportMessage("Analyzing...");
            context.Progress?.ReportProgress(currentProgress, progressTotal);

            // Forces creation of the suppression checker and loads the project's settings before
            // detectors are filtered.
            SuppressionChecker.Value?.LoadSettings(context.Project);

            var recommendations = new List<PerformanceBotRecommendation>();

            // Collect recommendations from the detectors in parallel to gain some speed.
            try
            {
                // The filter runs before parallelization, and != true also keeps a detector when
                // the checker is null. AsOrdered keeps results in detector order despite parallel
                // execution.
                recommendations = Detectors
                    .Where(d => SuppressionChecker.Value?.IsBestPracticeSuppressed(d.Code) != true)
                    .AsParallel()
                    .AsOrdered()
                    .SelectMany(d =>
                    {
                        // Report progress from each thread
                        var s = d.DetectProblems(context);
                        // The lock serializes progress reports, and the interlocked increment
                        // gives each finished detector a unique count, so three detectors report
                        // 1/3, 2/3 and 3/3.
                        lock (progressLocker)
                        {
                            context.Progress?.ReportProgress(Interlocked.Increment(ref currentProgress),
                                progressTotal);
                        }

                        return s;
                    })
                    .Distinct() // Multiple detectors could report the same `PerformanceBotRecommendation` if one for example calls the other. An `IEqualityComparer` should be provided for `Distinct` to work as expected
                    .ToList();
            }
            catch (AggregateException e)
            {
                // When any detector fails, recommendations stays the empty list, and the run
                // continues with zero results, leaving an empty cache.
                AggregateException flattenedException = e.Flatten();
                logger.ErrorException("Detector failed during async execution", flattenedException);
            }

            // Keeps the unfiltered list; the reassignment below creates a new list, so this
            // reference still includes suppressed recommendations.
            IEnumerable<PerformanceBotRecommendation> recommendationsFlattenedWithSuppressed = recommendations;

            if (SuppressionChecker.IsValueCreated)
            {
                recommendations = recommendations
                    .Where(p => !SuppressionChecker.Value.IsSuppressed(p))
                    .Select(p => SuppressionChecker.Value.FilterLocations(p))
                    .ToList();
            }

            // The cache is built from the filtered list only.
            state.UpdateCacheForNewInspection(Option.From(CreateRecommendationsCache(recommendations)));

            // One timestamp is shared by both analytics calls so they record the same moment for
            // this inspection.
            var timestamp = this.timestampProvider.Now;
            analyticsManager.LogInspectionFinished(stopwatch.ElapsedMilliseconds, InspectionId, timestamp);
            analyticsManager.LogNewlyDetectedIssues(recommendations, InspectionId, timestamp);

            // Raised after the cache update so that handlers reading the cache see the new
            // results.
            RaiseActiveRecommendationsChanged();

            return new StaticCodeAnalysisResult(recommendations, MapCodeToCodeDescription(), recommendationsFlattenedWithSuppressed);
        }

        public event Action ActiveRecommendationsChanged;

        /// <summary>
        /// A recommendation with locations in documents D1 and D2 is stored under both keys.
        /// Locations that are not document locations, or have a null Object, are dropped. Two
        /// locations in one document store the recommendation twice under that key.
        /// </summary>
        private ILookup<IDocumentObject, PerformanceBotRecommendation> CreateRecommendationsCache(IEnumerable<PerformanceBotRecommendation> recommendations)
        {
            return recommendations
                .Where(recommendation => recommendation != null)
                .SelectMany(recommendation => recommendation.FilteredLocations, (recommendation, location) => (recommendation, (location as DocumentLocation)?.Object))
                .Where(result => result.Item2 != null)
                .ToLookup(t => t.Item2, t => t.recommendation);
        }

        /// <summary>
        /// Filter any recommendations that we can only check on the complete project.
        /// </summary>
        public Option<IEnumerable<PerformanceBotRecommendation>> FilterRecommendations(IEnumerable<PerformanceBotRecommendation> nonFilteredRecommendations)
        {
            // Returns empty rather than the unfiltered input when the checker has not been
            // created.
            if (SuppressionChecker.IsValueCreated)
            {
                return Option.From(nonFilteredRecommendations.Where(p => !SuppressionChecker.Value.IsSuppressed(p))
                                                             .Select(p => SuppressionChecker.Value.FilterLocations(p))
                                                             .Distinct());
            }
            else
            {
                return Option.Empty<IEnumerable<PerformanceBotRecommendation>>();
            }
        }

        /// <summary>
        /// Marshals the event to the GUI thread without awaiting it; subscribers are read when the
        /// delegate runs there.
        /// </summary>
        public void RaiseActiveRecommendationsChanged() =>
            guiThreadExecutor.ExecuteAsync(() => ActiveRecommendationsChanged?.Invoke());

        public void ResetCache() => state.ResetCache();
    }
}
