/*
 * Scans every microflow in the project's user modules and reports two performance patterns. The
 * patterns are objects whose Change action commits, and Commit actions, taken from the objects of
 * the containers that GetAllNestedActivities(true) returns. Each detector walks modules, then
 * microflows, then those objects, and filters them with its own predicate. Each match becomes one
 * recommendation built from fixed texts, the detector's code and a cause location pointing at that
 * object. The two classes share no state, and each attaches one static fixer instance to every
 * recommendation it produces.
 */
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.PerformanceBot.Detectors.Utils;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces.Analytics;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers.Microflow;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow
{
    [Service]
    internal class MXP004CommittingChangeObjectInLoopDetector : IStaticCodeAnalysisDetector
    {
        private const string                               MXP004 = nameof(MXP004);
        /// <summary>
        /// Created once per type and handed to every MXP004 recommendation, so all of them
        /// reference the same fixer instance.
        /// </summary>
        private static readonly IStaticCodeAnalysisFixer    fixer  = new MXP004CommittingChangeObjectInLoopFixer();

        public string                       Code                { get { return MXP004; } }
        public string                       CodeDescription     { get { return "Committing Change Object inside Loop"; } }
        public string                       DocumentationUrl    { get { return PerformanceBotDocCategoryToUrl.Mxp004; } }
        public PerformanceBotCodeGroup      CodeGroup           { get { return PerformanceBotCodeGroup.Microflow; } }

        private static string ShortDescription  => "Committing Change Object activity inside a loop";
        /// <summary>
        /// Built from the MXP004 constant, so the identified text always starts with the same code
        /// that Code returns.
        /// </summary>
        private static string L2Identified      => $"{MXP004}: A committing Change Object activity is used inside a loop.";
        private static string L2PotentialImpact => "This may have a performance impact due to repeated write operations to the data storage.";
        private static string L2HowToFix        => "Consider changing the Change Object activity not to commit and adding a Commit activity outside of the loop instead.";

        public IEnumerable<PerformanceBotRecommendation> DetectProblems(StaticCodeAnalysisContext context)
        {
            return FindCommittingChangeObjectsInsideLoop(context);
        }

        private IEnumerable<PerformanceBotRecommendation> FindCommittingChangeObjectsInsideLoop(StaticCodeAnalysisContext context)
        {
            // Flattens user modules into microflows and then into matching objects. ToList runs
            // the whole scan inside DetectProblems, so the caller gets a finished list and
            // enumerating it again does not rescan the project. A microflow with no matches adds
            // nothing, and one with three matching objects yields three separate recommendations.
            return
                context.Project
                .GetModules(ModuleCategory.User)
                .SelectMany<Core.IModule, Modeler.Microflows.Microflow>(m => m.GetDocuments<Modeler.Microflows.Microflow>(false))
                .SelectMany(GetCommittingChangeObjectsInsideLoop)
                .Select(c =>
                    PerformanceBotRecommendation.CreateBuilder()
                        .WithCode                   (Code)
                        .WithShortDescriptionForL1  (ShortDescription)
                        .WithL2Identified           (L2Identified)
                        .WithL2PotentialImpact      (L2PotentialImpact)
                        .WithL2HowToFix             (L2HowToFix)
                        .WithDocumentationUrl       (DocumentationUrl)
                        .WithFixer                  (fixer)
                        .WithCauseLocation(RecommendationAnalyticsCauseLocation.ForMicroflowObject(c))
                        .Build()
                ).ToList();
        }

        /// <summary>
        /// Yields every object of each container from GetAllNestedActivities(true) that passes
        /// IsCommittingChangeObject. The result is lazy and is only evaluated by the caller's
        /// ToList.
        /// </summary>
        private IEnumerable<IMicroflowObject> GetCommittingChangeObjectsInsideLoop(Modeler.Microflows.Microflow microflow)
        {
            return microflow
                .GetAllNestedActivities(true)
                .SelectMany(l => l.Objects)
                .Where(IsCommittingChangeObject);
        }

        private bool IsCommittingChangeObject(IMicroflowObject obj)
        {
            // Both as-casts give null when the object is not an ActionActivity or its action is
            // not a ChangeAction. The null-conditional Commit is then null, which equals neither
            // enum value, so such objects are rejected without an exception.
            var activity = obj as ActionActivity;
            var changeAction = activity?.Action as ChangeAction;
            // Yes and YesWithoutEvents both count as committing; any other Commit value is not
            // reported.
            return changeAction?.Commit == CommitEnum.Yes || changeAction?.Commit == CommitEnum.YesWithoutEvents;
        }
    }




    [Utility.Service]
    internal class MXP005CommitInLoopAssistProblemDetector : IStaticCodeAnalysisDetector
    {
        private const string                                MXP005              = nameof(MXP005);
        private const string                                ShortDescriptionL1  = "Commit action inside a loop";
        private const string                                L2PotentialImpact   = "This may have a performance impact, due to repeated write operations to the data storage.";
        private static readonly string                      L2Identified        = $"{MXP005}: A Commit activity is used inside a loop.";
        private const string                                L2HowToFix          = "Consider adding a Commit activity outside the loop and committing the whole list.";
        private static readonly IStaticCodeAnalysisFixer    fixer               = new MXP005CommitInLoopAssistProblemFixer();

        public string                       Code                { get { return MXP005;  } }
        public string                       CodeDescription     { get { return "Commit inside Loop"; } }
        public string                       DocumentationUrl    { get { return PerformanceBotDocCategoryToUrl.Mxp005; } }

        public PerformanceBotCodeGroup      CodeGroup           { get { return PerformanceBotCodeGroup.Microflow; } }

        public IEnumerable<PerformanceBotRecommendation> DetectProblems(StaticCodeAnalysisContext context)
        {
            return FindCommitActionsInsideLoop(context);
        }

        private IEnumerable<PerformanceBotRecommendation> FindCommitActionsInsideLoop(StaticCodeAnalysisContext context)
        {
            // Same pipeline as the MXP004 detector, but with its own predicate and texts; ToList
            // again makes the scan eager, giving one recommendation per matching object.
            return
                context.Project.GetModules(ModuleCategory.User)
                .SelectMany(m => m.GetDocuments<Modeler.Microflows.Microflow>(false))
                .SelectMany(SelectCommitActionsInsideLoop)
                .Select(c =>
                    PerformanceBotRecommendation.CreateBuilder()
                        .WithCode                   (Code)
                        .WithShortDescriptionForL1  (ShortDescriptionL1)
                        .WithL2Identified           (L2Identified)
                        .WithL2PotentialImpact      (L2PotentialImpact)
                        .WithL2HowToFix             (L2HowToFix)
                        .WithDocumentationUrl       (DocumentationUrl)
                        .WithFixer                  (fixer)
                        .WithCauseLocation(RecommendationAnalyticsCauseLocation.ForMicroflowObject(c))
                        .Build()
                ).ToList();
        }


        /// <summary>
        /// Unlike MXP004, no setting on the action is checked: any ActionActivity whose action is a
        /// CommitAction is reported. The is-test is false when the as-cast yields null, so all
        /// other objects are skipped.
        /// </summary>
        private static IEnumerable<IMicroflowObject> SelectCommitActionsInsideLoop(Modeler.Microflows.Microflow microflow)
        {
            return microflow.GetAllNestedActivities(true)
                .SelectMany(l => l.Objects.Where(o => (o as ActionActivity)?.Action is CommitAction));
        }
    }
}
