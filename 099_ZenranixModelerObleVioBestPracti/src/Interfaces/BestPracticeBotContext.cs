/*
 * Bundles the inputs of one best practice inspection run together with the small types that report
 * how the run went. BestPracticeBotContext keeps the project, module provider, usages, progress
 * and run kind. It answers IsEnabled from a set of disabled codes that is copied when the context
 * is built. A progress's CancelledReason converts through From into the completion value, and
 * BestPracticeBotResult carries the recommendations found along with a flag for a run that was cut
 * short.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces
{
    /// <summary>
    /// What one inspection run works on: the project, its modules and usages, which best practices
    /// are switched on, how the run was started and its progress (cancellation).
    /// </summary>
    public class BestPracticeBotContext
    {
        /// <summary>
        /// This is a private copy, so later changes to the sequence passed in have no effect.
        /// Duplicate codes collapse, and lookups compare codes exactly and case-sensitively.
        /// </summary>
        private readonly ISet<string> disabledBestPractices;

        public BestPracticeBotContext(IProject project, IBestPracticeBotModuleProvider moduleProvider, IUsages usages,
            IBestPracticeBotProgress progress, BestPracticeBotRunKind runKind, IEnumerable<string> disabledBestPractices)
        {
            Project = project;
            ModuleProvider = moduleProvider;
            Usages = usages;
            Progress = progress;
            RunKind = runKind;
            this.disabledBestPractices = new HashSet<string>(disabledBestPractices);
        }

        public IProject Project { get; }
        public IBestPracticeBotModuleProvider ModuleProvider { get; }
        public IUsages Usages { get; }
        public IBestPracticeBotProgress Progress { get; }
        public BestPracticeBotRunKind RunKind { get; }

        /// <summary>
        /// A practice is enabled unless its code is in the disabled set. With A1 disabled, a
        /// practice coded A1 gives false and every other practice gives true.
        /// </summary>
        public bool IsEnabled(BestPractice bestPractice) => !disabledBestPractices.Contains(bestPractice.Code);
    }

    public interface IBestPracticeBotModuleProvider
    {
        IReadOnlyList<IModule> GetModules();

        bool IsUserModule(IModule module);
    }

    /// <summary>
    /// Progress of one inspection run: status messages and whether (and why) it was cancelled.
    /// </summary>
    public interface IBestPracticeBotProgress
    {
        bool IsInspectionCancelled { get; }

        Common.ObleVio.BestPracticeBot.BestPracticeBotInspectionCancelledReason CancelledReason { get; }

        void ReportMessage(string message);
    }

    public enum BestPracticeBotRunKind
    {
        Manual,
        OnAppOpen,
        Test
    }

    /// <summary>
    /// How an inspection run ended, as sent with its analytics.
    /// </summary>
    public enum BestPracticeBotRunCompleteOrPartial
    {
        Complete,
        Partial_UserCancelled,
        Partial_ApplicationChanged,
        Partial_ApplicationClosed,
        Partial_ExceptionEncountered,
        PartialResultsDueToError
    }

    public static class BestPracticeBotInspectionCancelledReasonExtensions
    {
        /// <summary>
        /// The three named reasons map to the matching Partial values, and any other reason falls
        /// through to Complete. Partial_ExceptionEncountered and PartialResultsDueToError are never
        /// produced here.
        /// </summary>
        public static BestPracticeBotRunCompleteOrPartial From(this Common.ObleVio.BestPracticeBot.BestPracticeBotInspectionCancelledReason reason)
        {
            switch (reason)
            {
                case Common.ObleVio.BestPracticeBot.BestPracticeBotInspectionCancelledReason.UserCancelled:
                    return BestPracticeBotRunCompleteOrPartial.Partial_UserCancelled;
                case Common.ObleVio.BestPracticeBot.BestPracticeBotInspectionCancelledReason.ApplicationChanged:
                    return BestPracticeBotRunCompleteOrPartial.Partial_ApplicationChanged;
                case Common.ObleVio.BestPracticeBot.BestPracticeBotInspectionCancelledReason.ApplicationClosed:
                    return BestPracticeBotRunCompleteOrPartial.Partial_ApplicationClosed;
                default:
                    return BestPracticeBotRunCompleteOrPartial.Complete;
            }
        }
    }

    public class BestPracticeBotBestPracticeCount
    {
        public string BestPracticeCode { get; set; }
        public int Count { get; set; }
    }

    /// <summary>
    /// The active recommendations of a run and whether the run was cut short.
    /// </summary>
    public class BestPracticeBotResult
    {
        /// <summary>
        /// One shared instance holding a zero-length array with WasPartial false, so there is
        /// nothing in it to change.
        /// </summary>
        public static BestPracticeBotResult Empty { get; } = new BestPracticeBotResult(new BestPracticeBotRecommendation[0], false);

        public BestPracticeBotResult(IReadOnlyCollection<BestPracticeBotRecommendation> recommendations, bool wasPartial)
        {
            Recommendations = recommendations;
            WasPartial = wasPartial;
        }

        public IReadOnlyCollection<BestPracticeBotRecommendation> Recommendations { get; }
        public bool WasPartial { get; }
    }
}
