/*
 * Reports every enabled Commit action found among the objects of enabled activities that
 * GetAllNestedActivities(true) returns, across all microflows of all modules.
 * DetectRecommendations hands off to FindCommitActionsInsideLoop, which collects matches per
 * microflow through SelectCommitActionsInsideLoop. It then builds one recommendation per match,
 * with fixed texts, the shared static fixer and the action as cause location. The flow matches the
 * Change Object detector and differs only in the action type tested.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Performance.Microflow;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Fixers;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;

using BestPracticeBotDocCategoryToUrl = Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils.BestPracticeBotDocCategoryToUrl;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Microflow {
    [Service]
    class MXP005CommitInLoopDetector : SingleBestPracticeDetectorBase {
        private const string MXP005 = "MXP005";
        private const string ShortDescriptionL1 = "Commit action inside a loop";
        private static readonly string L2Identified = "MXP005: A Commit activity is used inside a loop.";
        private const string L2PotentialImpact = "This may have a performance impact, due to repeated write operations to the data storage.";
        private const string L2HowToFix = "Consider adding a Commit activity outside the loop and committing the whole list.";
        /// <summary>
        /// Static, so one fixer instance serves every recommendation from every run of this
        /// detector.
        /// </summary>
        private static readonly IBestPracticeBotFixer fixer = new MXP005CommitInLoopFixer();

        protected override IEnumerable<BestPracticeBotRecommendation> DetectRecommendations(BestPracticeBotContext context) {
            return FindCommitActionsInsideLoop(context);
        }

        private IEnumerable<BestPracticeBotRecommendation> FindCommitActionsInsideLoop(BestPracticeBotContext context) {
            IEnumerable<Zenranix.Modeler.Microflows.Microflow> source = context.ModuleProvider.GetModules().SelectMany(m => m.GetDocuments<Zenranix.Modeler.Microflows.Microflow>());
            var commitActions = new List<IMicroflowObject>();
            source.ForEach(delegate (Zenranix.Modeler.Microflows.Microflow m) {
                // After cancellation each remaining microflow contributes nothing, but Commit
                // actions already collected are still turned into recommendations.
                if (context.Progress.IsInspectionCancelled)
                    return;

                commitActions.AddRange(SelectCommitActionsInsideLoop(m));
            });
            // ToList materialises the recommendations immediately, one per collected Commit
            // action.
            return commitActions.Select(c => BestPracticeBotRecommendation.CreateBuilder()
                .WithBestPractice(BestPractice)
                .WithShortDescriptionForL1(ShortDescriptionL1)
                .WithL2Identified(L2Identified)
                .WithL2PotentialImpact(L2PotentialImpact)
                .WithL2HowToFix(L2HowToFix)
                .WithFixer(fixer)
                .WithCauseLocation(RecommendationAnalyticsCauseLocation.ForMicroflowObject(c))
                .Build()).ToList();
        }

        private static IEnumerable<IMicroflowObject> SelectCommitActionsInsideLoop(Zenranix.Modeler.Microflows.Microflow microflow) {
            // Both the surrounding activity and the object must be enabled, and the object must be
            // an ActionActivity whose Action is a CommitAction. Change actions that commit do not
            // match here; the MXP004 detector handles those.
            return from l in microflow.GetAllNestedActivities(true)
                   where l.IsDisabled() == false
                   from o in l.Objects
                   where o.IsDisabled() == false && o is ActionActivity actionActivity && actionActivity.Action is CommitAction
                   select o;
        }

        /// <summary>
        /// Identity of the rule: Performance category, code MXP005, title, documentation link and
        /// the Microflow code group, shared by every recommendation this detector builds.
        /// </summary>
        protected override BestPractice BestPractice { get; } = new BestPractice(
          BestPracticeCategory.Performance,
          "MXP005",
          "Commit inside Loop",
          BestPracticeBotDocCategoryToUrl.Mxp005,
          BestPracticeBotCodeGroup.Microflow);
    }
}
