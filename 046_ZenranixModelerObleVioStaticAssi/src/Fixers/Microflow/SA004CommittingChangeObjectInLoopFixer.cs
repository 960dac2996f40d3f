/*
 * Turns a change-object action that commits the current loop item into a change without commit,
 * plus one commit of the iterated list placed after the loop. CanFix accepts only a change action
 * whose activity sits directly in a loop that is not itself inside a loop. The action must also
 * commit, change at least one member of the loop variable with a matching type, and pass the
 * call-action, decision and linear-flow checks. Fix first builds the commit activity after the
 * loop and then switches the change to not commit. It joins one message per fixed location.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers.Microflow
{
    internal class SA004CommittingChangeObjectInLoopFixer : FixerBase, IStaticCodeAnalysisFixer
    {
        public string Description =>
            "Zenranix Assist: Commit changed objects in a batch outside of the loop";

        public string ShortDescription =>
            "Fix";

        protected override bool CanFix(ILocation location)
        {
            var option = CastToChangeObjectAction(location);
            if (option.HasValue)
            {
                var object_ = option.Value;
                // The checks are chained with &&, so a later check runs only when every earlier
                // one has passed.
                return IsChangeWithCommitWithinLoop(object_)
                       && IsCommittingTheLoopIteratorVariable(object_)
                       && IsNotInNestedLoop(object_)
                       && object_.Container.IsNotFollowedByCallAction()
                       && object_.Container.IsNotFollowingDecision()
                       && object_.Container.HasLinearSequenceFlow();
            }
            else
            {
                return false;
            }
        }

        private static Option<ChangeAction> CastToChangeObjectAction(ILocation location) =>
            location is DocumentLocation documentLocation
            && documentLocation.Object is ActionActivity actionActivity
            && actionActivity.Action is ChangeAction
                ? Option.Some((ChangeAction)actionActivity.Action)
                : Option.None;

        /// <summary>
        /// The chain goes from the action to its activity, then to the object collection, then to
        /// that collection's owner, which must be the loop. Both the variable name and its data
        /// type must match the loop's iterator.
        /// </summary>
        private static bool IsCommittingTheLoopIteratorVariable(ChangeAction changeAction) =>
            changeAction.Container.Container.Container is LoopedActivity loop
            && loop.VariableName == changeAction.ChangeVariableName
            && loop.VariableDataType == changeAction.GetVariableType(changeAction.ChangeVariableName);

        /// <summary>
        /// The loop's own collection must not be owned by another loop, so a loop inside a loop is
        /// rejected.
        /// </summary>
        private static bool IsNotInNestedLoop(ChangeAction changeAction) =>
            changeAction.Container.Container.Container is LoopedActivity loop
            && !(loop.Container.Container is LoopedActivity);

        public StaticCodeAnalysisFixResult Fix(StaticCodeAnalysisProblem problem) =>
            new StaticCodeAnalysisFixResult(string.Join(Environment.NewLine, FixableLocations(problem)
                .Select(CastToChangeObjectAction)
                .Where(o => o.HasValue)
                .Select(o => Fix(o.Value))));

        private string Fix(ChangeAction changeAction)
        {
            var loop = GetLoop(changeAction.Container);
            // GetLoop walks the same chain that CanFix checked, starting from the activity, so the
            // exception marks a location that did not pass those checks.
            if (!loop.HasValue)
            {
                throw new ApplicationException("Unexpected: the activity container should be a Looped Activity");
            }

            CreateCommitActionAfterLoop(loop.Value, changeAction);
            // The order matters because CreateCommitActionAfterLoop reads the original Commit
            // value to choose WithEvents. If Commit were set to No first, WithEvents would always
            // come out true.
            ReconfigureChangeObjectActivity(changeAction);

            return $"- Changed the activity {changeAction.Container.Caption} not to commit. " +
                   "Added a Commit Object outside of the loop, which commits the iterated list";
        }

        private void CreateCommitActionAfterLoop(LoopedActivity loop, ChangeAction changeAction)
        {
            var commitActivity = new ActionActivity(loop.GetMicroflow().ObjectCollection);
            // WithEvents is false only when the change committed with YesWithoutEvents; any other
            // committing value gives true. The value No never reaches here because CanFix excludes
            // it.
            var commitAction = new CommitAction(commitActivity) {CommitVariableName = loop.ListVariableName, WithEvents = changeAction.Commit != CommitEnum.YesWithoutEvents};
            commitActivity.Action = commitAction;
            loop.GetMicroflow().ObjectCollection.AddMicroflowObject(commitActivity);
            // This position is kept only when the loop has no outgoing flow. Otherwise
            // MoveToSequenceFlowAfterLoop overwrites the middle point with the flow's midpoint.
            commitActivity.MoveToRightOf(loop);
            // Only the loop's first outgoing flow is used as the place to insert the commit.
            var outgoingFlow = Option.From(loop.GetOutgoingSequenceFlows().FirstOrDefault());
            MoveToSequenceFlowAfterLoop(commitActivity, loop, outgoingFlow);
        }

        private void ReconfigureChangeObjectActivity(ChangeAction changeAction)
        {
            changeAction.Commit = CommitEnum.No;
        }

        private bool IsChangeWithCommitWithinLoop(ChangeAction change)
        {
            if (change.Container.Container.Container is LoopedActivity loop)
            {
                var isCommitting = change.Commit != CommitEnum.No;
                var isModifyingLoopedVariable = loop.VariableName == change.ChangeVariableName;
                return isCommitting && isModifyingLoopedVariable && IsChangingAtLeastOneMember(change);
            }

            return false;
        }

        private bool IsChangingAtLeastOneMember(ChangeAction change) =>
            change.Items
                .Any();

        private Option<LoopedActivity> GetLoop(ActionActivity activity) =>
            activity.Container.Container is LoopedActivity loop ? Option.Some(loop) : Option.None;

        private void MoveToSequenceFlowAfterLoop(ActionActivity activity, LoopedActivity loop, Option<SequenceFlow> outgoingFlow)
        {
            if (outgoingFlow.HasValue)
            {
                activity.SetMiddlePoint(outgoingFlow.Value.GetMiddlePoint());
                outgoingFlow.Value.InsertExistingMicroflowObject(activity);
            }
            else
            {
                // When there is no outgoing flow, a new flow is added from the loop to the commit
                // activity, so the commit still follows the loop.
                CreateSequenceFlow(loop, activity);
            }
        }

        private void CreateSequenceFlow(IMicroflowObject origin, IMicroflowObject destination)
        {
            origin.GetMicroflow().AddFlow(new SequenceFlow(origin.GetMicroflow(), origin, destination, 0, 0));
        }
    }
}
