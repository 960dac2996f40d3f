/*
 * Runs all registered detectors over a project and applies fixes for the problems they report.
 * GetProblems collects usages once, loads suppression settings, runs every detector whose use case
 * is not disabled in parallel while keeping detector order, and reports progress per finished
 * detector. It then drops fully suppressed problems and strips suppressed locations from the rest.
 * FixAsync wraps a fix in a single-document undo step when the fixer affects exactly one document,
 * and otherwise requires the fixer to manage its own undo.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.ModelInterfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;
using MoreLinq;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis
{
    [Service()]
    internal class StaticCodeAnalysisController : IStaticCodeAnalysisController
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        private IEnumerable<IStaticCodeAnalysisDetector> Detectors { get; }
        /// <summary>
        /// Lazy, so the factory runs on first use during analysis, and later analyses reuse that
        /// checker and only reload its settings.
        /// </summary>
        private Lazy<IStaticAssistSuppressionChecker> SuppressionChecker { get; }

        public StaticCodeAnalysisController(IEnumerable<IStaticCodeAnalysisDetector> detectors, IStaticAssistSuppressionCheckerFactory factory)
        {
            Detectors = detectors;
            SuppressionChecker = new Lazy<IStaticAssistSuppressionChecker>(factory.Create);
        }

        private IDictionary<string, string> MapCodeToCodeDescription()
        {
            // ToDictionary throws if two detectors share a code.
            return Detectors.ToDictionary(d => d.Code, d => d.CodeDescription);
        }

        public int DetectorCount => Detectors.Count();

        /// <summary>
        /// Builds a fresh dictionary on each access.
        /// </summary>
        public IReadOnlyDictionary<string, string> CodeDescriptions => new ReadOnlyDictionary<string, string>(MapCodeToCodeDescription());

        public StaticCodeAnalysisResult GetProblems(IProject project, IProgressInfo progress)
        {
            // Usages are collected once here and shared by every detector through the context.
            IUsages usages = project.CollectUsages();
            return GetProblems(new StaticCodeAnalysisContext(project, usages, progress));
        }

        public Task<StaticCodeAnalysisFixResult> FixAsync(
             IStaticCodeAnalysisFixer fixer,
            StaticCodeAnalysisProblem problem,
            IUpdater updater)
        {
            var documentsToUndo = fixer.DocumentsToUndo(problem).ToList();

            // Exactly one document and single-document mode lets the updater record the fix as one
            // undoable change on that document.
            if (documentsToUndo.Count() == 1 && fixer.UndoMode == FixerUndoMode.SingleDocument)
            {
                // Placeholder result, replaced when the updater invokes the callback below.
                var result = new StaticCodeAnalysisFixResult("");

                updater.UpdateDocuments(
                    fixer.Description,
                    documentsToUndo,
                    fixer.Description,
                    _ => result = fixer.Fix(problem));

                return Task.FromResult(result);
            }

            // Any other case must be an integrated-model fixer; a single-document fixer touching
            // zero or several documents throws here.
            AssertUndoMode(FixerUndoMode.IntegratedModel, fixer.UndoMode);

            return Task.FromResult(fixer.Fix(problem));
        }

        private static void AssertUndoMode(FixerUndoMode expected, FixerUndoMode fixerUndoMode)
        {
            if (expected != fixerUndoMode)
            {
                throw new InvalidOperationException($"The fixer is built for undo mode {fixerUndoMode} but is being used with {expected}");
            }
        }

        private StaticCodeAnalysisResult GetProblems(StaticCodeAnalysisContext context)
        {
            var currentProgress = 0;
            // Counts all detectors, including disabled ones, so the bar may stop short of its
            // total.
            var progressTotal = Detectors.Count();
            var progressLocker = new object();

            context.Progress?.ReportMessage("Analyzing...");
            context.Progress?.ReportProgress(0, progressTotal);
            // Settings are loaded before filtering so disabled use cases and suppressions reflect
            // the project being analysed.
            SuppressionChecker.Value?.LoadSettings(context.Project);

            var problems = new List<StaticCodeAnalysisProblem>();

            try
            {
                // Disabled use cases are filtered before parallel work, and AsOrdered keeps
                // results grouped in detector order despite parallel execution.
                problems = Detectors
                      .Where(d => SuppressionChecker.Value?.IsUseCaseSuppressed(d.Code) is not true)
                       .AsParallel()
                       .AsOrdered()
                       .SelectMany(d =>
                       {
                           context.Progress?.ReportMessage("Analyzing... [" + d.Code + "]");
                           var result = d.DetectProblems(context);
                           // Interlocked gives each finished detector a unique count, and the lock
                           // keeps the reports arriving in increasing order.
                           lock (progressLocker) context.Progress?.ReportProgress(Interlocked.Increment(ref currentProgress), progressTotal);
                           return result;
                       }).ToList();
            }
            catch (AggregateException ae)
            {
                // If any detector throws, the whole parallel query fails, problems stays empty,
                // and the error is only logged.
                var exceptions = ae.Flatten();
                logger.ErrorException("Detector failed during async execution", exceptions);
            }

            if (SuppressionChecker.IsValueCreated)
            {
                // Suppressed problems are removed first, then each survivor is rebuilt without its
                // suppressed locations.
                problems = problems.Where(p => !SuppressionChecker.Value.IsSuppressed(p))
                    .Select(p => SuppressionChecker.Value.FilterLocations(p)).ToList();
            }

            // Descriptions cover every detector, including those skipped as disabled.
            return new StaticCodeAnalysisResult(problems, MapCodeToCodeDescription());
        }
    }
}
