/*
 * Reports one problem for each Commit action found among the objects of a microflow's nested
 * activities, across all microflows of the project's non-system modules. The path is modules to
 * microflows to nested activity objects, filtered by action type alone. Each match is wrapped in a
 * problem with the general assist document and a single shared fixer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Microflows;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers.Microflow;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow
{
    [Service]
    class SA005CommitInLoopAssistProblemDetector : IStaticCodeAnalysisDetector
    {
        /// <summary>
        /// Created once and shared by every problem this detector returns.
        /// </summary>
        private static readonly IStaticCodeAnalysisFixer fixer = new SA005CommitInLoopAssistProblemFixer();
        const string SHORT_DESCRIPTION = "Commit action inside a loop";
        const string DESCRIPTION = "It is not recommended to add a Commit activity inside a loop. This may have a performance impact, due to repeated write operations to the data storage.";
        const string RECOMMENDATION = "Consider adding a Commit activity outside the loop and committing the whole list.";

        public string Code => "SA005";

        public string CodeDescription => "Commit inside Loop";

        public IEnumerable<StaticCodeAnalysisProblem> DetectProblems(StaticCodeAnalysisContext context)
        {

            return FindCommitActionsInsideLoop(context);
        }

        private IEnumerable<StaticCodeAnalysisProblem> FindCommitActionsInsideLoop(StaticCodeAnalysisContext context)
        {
            // The ToList at the end runs the scan eagerly, so the caller receives a fixed list
            // rather than a query that would rescan the project each time it is enumerated.
            return context.Project
                .GetModules(ModuleCategory.NonSystem)
                .SelectMany(m => m.GetDocuments<Microflows.Microflow>(false))
                .SelectMany(SelectCommitActionsInsideLoop)
                .Select(c =>
                {
                    return new StaticCodeAnalysisProblem(Code, SHORT_DESCRIPTION, DESCRIPTION, RECOMMENDATION)
                    .At(c)
                    .WithDocument(ConvertDocCategoryToUrl.AssistGeneral)
                    .WithFixer(fixer);
                }).ToList();
        }

        /// <summary>
        /// Any ActionActivity whose Action is a CommitAction matches, with no check of its
        /// settings, and objects of other kinds are dropped; for example, a nested activity holding
        /// one CommitAction and one ChangeAction yields only the CommitAction.
        /// </summary>
        private static IEnumerable<IMicroflowObject> SelectCommitActionsInsideLoop(Microflows.Microflow microflow)
        {
            return microflow.GetAllNestedActivities(true)
            .SelectMany(l => l.Objects.Where(o => o is ActionActivity a && a.Action is CommitAction));
        }
    }
}
