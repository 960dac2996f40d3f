/*
 * Moves a commit-object action that commits the current loop item out of its loop and makes it
 * commit the loop's whole list instead. CanFix requires the commit's activity to sit directly in a
 * loop with exactly one incoming and one outgoing flow, and that loop must not be inside another
 * loop. The action must commit the loop variable with a matching type and pass the call-action,
 * decision and linear-flow checks. When the commit is the loop's only object, the loop is deleted
 * and the activity takes its place in the flow. Otherwise the activity is detached and inserted on
 * the loop's outgoing flow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers.Microflow
{
    internal class SA005CommitInLoopAssistProblemFixer : FixerBase, IStaticCodeAnalysisFixer
    {
        public string Description =>
            "Zenranix Assist: Move Commit activity outside of the loop";

        public string ShortDescription =>
            "Fix";

        protected override bool CanFix(ILocation location)
        {
            var option = CastToCommitAction(location);
            if (option.HasValue)
            {
                var commit = option.Value;
                return IsCommittingTheLoopIteratorVariable(commit)
                       && IsNotInNestedLoop(commit)
                       && commit.Container.IsNotFollowedByCallAction()
                       && commit.Container.IsNotFollowingDecision()
                       && commit.Container.HasLinearSequenceFlow();
            }
            else
            {
                return false;
            }
        }

        private static Option<CommitAction> CastToCommitAction(ILocation location) =>
            location is DocumentLocation documentLocation
            && documentLocation.Object is ActionActivity actionActivity
            && actionActivity.Action is CommitAction
                ? Option.Some((CommitAction)actionActivity.Action)
                : Option.None;

        private static bool IsNotInNestedLoop(CommitAction commit) =>
            commit.Container.Container.Container is LoopedActivity loop
            && !(loop.Container.Container is LoopedActivity);

        private static bool IsCommittingTheLoopIteratorVariable(CommitAction commit) =>
            commit.Container.Container.Container is LoopedActivity loop
            && LoopHasValidFlows(loop)
            && loop.VariableName == commit.CommitVariableName
            && loop.VariableDataType == commit.GetVariableType(commit.CommitVariableName);

        /// <summary>
        /// Requiring exactly one flow each way ensures that the First call in MoveActivityOutOfLoop
        /// and the Single call on the incoming flows in MoveActivityOutOfLoopAndRemoveLoop find a
        /// flow.
        /// </summary>
        private static bool LoopHasValidFlows(LoopedActivity loop) =>
            loop.GetIncomingSequenceFlows().Count == 1 && loop.GetOutgoingSequenceFlows().Count == 1;

        public StaticCodeAnalysisFixResult Fix(StaticCodeAnalysisProblem problem) =>
            new StaticCodeAnalysisFixResult(string.Join(Environment.NewLine, FixableLocations(problem)
                .Select(CastToCommitAction)
                .Where(o => o.HasValue)
                .Select(o => Fix(o.Value))));

        private string Fix(CommitAction commitAction)
        {
            var loop = GetLoop(commitAction.Container);
            // The list name is read before the loop may be deleted and is applied after the move
            // by ReconfigureCommitAction.
            var committedObjects = loop.ListVariableName;
            if (DoesLoopOnlyContain(loop, commitAction))
            {
                MoveActivityOutOfLoopAndRemoveLoop(loop, commitAction.Container);
            }
            else
            {
                MoveActivityOutOfLoop(commitAction.Container, loop);
            }

            ReconfigureCommitAction(commitAction, committedObjects);

            return $"- Moved activity {commitAction.Container.Caption} out of the loop " +
                   $"and reconfigured it to commit the whole list";
        }

        /// <summary>
        /// A count of one, together with the activity belonging to the loop's collection, means the
        /// commit is the loop's sole object. For example, a loop holding the commit and one other
        /// activity has a count of 2 and takes the else branch.
        /// </summary>
        private bool DoesLoopOnlyContain(LoopedActivity loop, CommitAction commitAction) =>
            loop.ObjectCollection.Objects.Count == 1 && commitAction.Container.Container == loop.ObjectCollection;

        private void MoveActivityOutOfLoopAndRemoveLoop(LoopedActivity loop, ActionActivity activity)
        {
            activity.MoveToCollection(loop.Container);
            // The origin of the loop's single incoming flow is captured before the loop is
            // deleted. Afterwards that origin must have exactly one outgoing flow, or Single
            // throws; the activity is inserted into that flow.
            var source = loop.GetIncomingSequenceFlows().Single().Origin;
            loop.Delete();
            source.GetOutgoingSequenceFlows().Single().InsertExistingMicroflowObject(activity);
        }

        private static LoopedActivity GetLoop(ActionActivity activity)
        {
            if (!(activity.Container.Container is LoopedActivity loop))
            {
                throw new ApplicationException("Unexpected: the activity container should be a Looped Activity");
            }

            return loop;
        }

        private void MoveActivityOutOfLoop(ActionActivity activity, LoopedActivity loop)
        {
            // An activity with one incoming and one outgoing flow is detached.
            // HasLinearSequenceFlow in CanFix keeps both counts below 2, so the else branch
            // handles an activity that lacks an incoming or an outgoing flow.
            if (activity.GetIncomingSequenceFlows().Count == 1 && activity.GetOutgoingSequenceFlows().Count == 1)
            {
                activity.DetachFromFlow();
            }
            else
            {
                DeleteFlows(activity.GetIncomingSequenceFlows());
                DeleteFlows(activity.GetOutgoingSequenceFlows());
            }

            var outgoingFlow = loop.GetOutgoingSequenceFlows().First();
            MoveActivity(activity, loop, outgoingFlow);
        }

        private static void DeleteFlows(IEnumerable<SequenceFlow> flows)
        {
            // Only flows that report they can be deleted are removed; the rest are left in place.
            foreach (var flow in flows.Where(flow => flow.CanBeDeleted()))
            {
                flow.Delete();
            }
        }

        private void MoveActivity(ActionActivity activity, LoopedActivity loop, SequenceFlow outgoingFlow)
        {
            // The activity is moved into the collection that holds the loop before it is centred
            // on the outgoing flow's midpoint and spliced into that flow.
            activity.MoveToCollection(loop.Container);
            activity.SetMiddlePoint(outgoingFlow.GetMiddlePoint());
            outgoingFlow.InsertExistingMicroflowObject(activity);
        }

        private static void ReconfigureCommitAction(CommitAction commitAction, string listVariableName)
        {
            commitAction.CommitVariableName = listVariableName;
        }
    }
}
