/*
 * Scans every microflow of every module for enabled Change Object actions that commit, meaning
 * their Commit setting is Yes or YesWithoutEvents. It looks only among the objects of enabled
 * activities returned by GetAllNestedActivities(true). DetectRecommendations hands off to
 * FindCommittingChangeObjectsInsideLoop, which gathers these objects one microflow at a time
 * through GetCommittingChangeObjectsInsideLoop and its IsCommittingChangeObject filter. Each match
 * becomes a recommendation that carries the fixed texts, the BestPractice metadata and one shared
 * static fixer, with the matched object as its cause location.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Performance.Microflow;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Fixers;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;

using BestPracticeBotDocCategoryToUrl = Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils.BestPracticeBotDocCategoryToUrl;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Microflow {
    [Service]
    class MXP004CommittingChangeObjectInLoopDetector : SingleBestPracticeDetectorBase {
        private const string MXP004 = "MXP004";
        /// <summary>
        /// Static, so this single fixer instance is attached to every recommendation built by every
        /// run of this detector.
        /// </summary>
        private static readonly IBestPracticeBotFixer fixer = new MXP004CommittingChangeObjectInLoopFixer();
        private static string ShortDescription => "Committing Change Object activity inside a loop";
        private static string L2Identified => "MXP004: A committing Change Object activity is used inside a loop.";
        private static string L2PotentialImpact => "This may have a performance impact due to repeated write operations to the data storage.";
        private static string L2HowToFix => "Consider changing the Change Object activity not to commit and adding a Commit activity outside of the loop instead.";
        protected override IEnumerable<BestPracticeBotRecommendation> DetectRecommendations(BestPracticeBotContext context) {
            return FindCommittingChangeObjectsInsideLoop(context);
        }

        private IEnumerable<BestPracticeBotRecommendation> FindCommittingChangeObjectsInsideLoop(
          BestPracticeBotContext context) {
            IEnumerable<Zenranix.Modeler.Microflows.Microflow> source = context.ModuleProvider.GetModules().SelectMany(m => m.GetDocuments<Zenranix.Modeler.Microflows.Microflow>());
            var commitActions = new List<IMicroflowObject>();
            source.ForEach(delegate (Zenranix.Modeler.Microflows.Microflow m) {
                // Once inspection is cancelled, each remaining microflow is skipped, although
                // ForEach still steps through them. Objects collected before the cancellation are
                // still reported.
                if (context.Progress.IsInspectionCancelled)
                    return;

                commitActions.AddRange(GetCommittingChangeObjectsInsideLoop(m));
            });
            // ToList builds all recommendations at once, one per collected object, so a flagged
            // activity yields exactly one recommendation.
            return commitActions.Select(c => BestPracticeBotRecommendation.CreateBuilder()
                .WithBestPractice(BestPractice)
                .WithShortDescriptionForL1(ShortDescription)
                .WithL2Identified(L2Identified)
                .WithL2PotentialImpact(L2PotentialImpact)
                .WithL2HowToFix(L2HowToFix)
                .WithFixer(fixer)
                .WithCauseLocation(RecommendationAnalyticsCauseLocation.ForMicroflowObject(c))
                .Build()).ToList();
        }

        private IEnumerable<IMicroflowObject> GetCommittingChangeObjectsInsideLoop(Zenranix.Modeler.Microflows.Microflow microflow) {
            // Only the direct Objects of each enabled nested activity are examined. A disabled
            // nested activity is skipped as a whole, so its own Objects are never tested.
            return (from l in microflow.GetAllNestedActivities(true)
                    where l.IsDisabled() == false
                    from o in l.Objects
                    where IsCommittingChangeObject(o)
                    select o);
        }

        private bool IsCommittingChangeObject(IMicroflowObject obj) {
            // The object must itself be enabled, be an ActionActivity and wrap a ChangeAction. For
            // example, a Change action with Commit set to YesWithoutEvents is flagged, while one
            // with any value other than Yes or YesWithoutEvents returns false.
            if (!obj.IsDisabled() && obj is ActionActivity actionActivity && actionActivity.Action is ChangeAction changeAction) {
                return changeAction.Commit == CommitEnum.Yes || changeAction.Commit == CommitEnum.YesWithoutEvents;
            }
            return false;
        }
        /// <summary>
        /// Identity of the rule: Performance category, code MXP004, title, documentation link and
        /// the Microflow code group. It is attached to every recommendation built above.
        /// </summary>
        protected override BestPractice BestPractice { get; } = new BestPractice(
          BestPracticeCategory.Performance,
          "MXP004",
          "Committing Change Object inside Loop",
          BestPracticeBotDocCategoryToUrl.Mxp004,
          BestPracticeBotCodeGroup.Microflow);
    }
}
