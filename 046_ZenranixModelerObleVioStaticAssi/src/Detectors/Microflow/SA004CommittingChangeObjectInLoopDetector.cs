/*
 * Reports a problem for each Change Object action whose Commit setting is one of the two
 * committing values, when it is found among the objects of a microflow's nested activities in the
 * project's non-system modules. DetectProblems walks modules to microflows to nested activity
 * objects and filters them with IsCommittingChangeObject. Each match becomes a problem that
 * carries the shared fixer and the general assist document link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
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
    internal class SA004CommittingChangeObjectInLoopDetector : IStaticCodeAnalysisDetector
    {
        /// <summary>
        /// Created once and attached to every problem this detector reports.
        /// </summary>
        private static readonly IStaticCodeAnalysisFixer fixer = new SA004CommittingChangeObjectInLoopFixer();
        public string Code => "SA004";

        public string CodeDescription => "Committing Change Object inside Loop";

        private static string ShortDescription => "Committing Change Object activity inside a loop";

        private static string Description => "It is not recommended to add a committing Change Object activity inside a loop. This may have a performance impact, due to repeated write operations to the data storage.";
        private static string Recommendation => "Consider changing the Change Object activity not to commit and adding a Commit activity outside of the loop instead.";

        public IEnumerable<StaticCodeAnalysisProblem> DetectProblems(StaticCodeAnalysisContext context)
        {

            return FindCommittingChangeObjectsInsideLoop(context);
        }

        private IEnumerable<StaticCodeAnalysisProblem> FindCommittingChangeObjectsInsideLoop(StaticCodeAnalysisContext context)
        {
            // Deferred query: modules of the NonSystem category, then their microflow documents,
            // then each microflow's matching objects; nothing runs until the ToList below.
            IEnumerable<IMicroflowObject> allCommittingChangeObjectsInsideLoop = context.Project
                .GetModules(ModuleCategory.NonSystem)
                .SelectMany(m => m.GetDocuments<Microflows.Microflow>(false))
                .SelectMany(GetCommittingChangeObjectsInsideLoop);

            // ToList evaluates the whole query once, so the returned list is fixed and enumerating
            // it again neither rescans the project nor builds new problem objects.
            return allCommittingChangeObjectsInsideLoop.Select(c =>
            {
                return new StaticCodeAnalysisProblem(Code, ShortDescription, Description, Recommendation)
                    .WithFixer(fixer)
                    .At(c)
                    .WithDocument(ConvertDocCategoryToUrl.AssistGeneral);
            }).ToList();
        }

        private IEnumerable<IMicroflowObject> GetCommittingChangeObjectsInsideLoop(Microflows.Microflow microflow)
        {
            // Flattens the Objects of every element that GetAllNestedActivities(true) yields and
            // keeps only those IsCommittingChangeObject accepts; objects outside those elements
            // are never checked.
            return microflow.GetAllNestedActivities(true).SelectMany(l => l.Objects).Where(IsCommittingChangeObject);
        }

        private bool IsCommittingChangeObject(IMicroflowObject obj)
        {
            // Both conditions must hold: an ActionActivity whose Action is a ChangeAction; any
            // other object, or a ChangeAction with a Commit value other than YesWithoutEvents or
            // YesWithEvents, yields false.
            if (obj is ActionActivity action && action.Action is ChangeAction change)
                return change.Commit == CommitEnum.YesWithoutEvents || change.Commit == CommitEnum.YesWithEvents;

            return false;
        }

    }
}
