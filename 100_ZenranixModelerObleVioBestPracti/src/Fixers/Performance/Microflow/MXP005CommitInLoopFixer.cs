/*
 * Moves a Commit activity that commits a loop's iterator variable out of the loop and makes it
 * commit the iterated list instead. CanFix accepts only a commit sitting directly in a non-nested
 * loop, and also applies flow checks to the activity. Fix deletes the loop when the commit is its
 * only object; otherwise it inserts the activity on the loop's outgoing flow. One message per
 * moved commit is joined by newlines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Microflow;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Fixers;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Performance.Microflow
{
    /// <inheritdoc />
    /// <summary>
    /// This is the commit-in-loop fixer for MXP005Commit.
    /// </summary>
    /// <seealso cref="T:Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Best_Practices.MXP005Commit" />
    internal class MXP005CommitInLoopFixer : FixerBase, IBestPracticeBotFixer
    {
        /// <inheritdoc/>
        public string Description => "Maia: Move Commit activity outside of the loop";

        /// <inheritdoc/>
        public string ShortDescription => "Move the Commit";

        /// <inheritdoc/>
        public Option<string> UserOptionMessage => Option.None;

        /// <inheritdoc />
        protected override bool CanFix(ILocation location)
        {
            var optionalCommitAction = CastToCommitAction(location);
            if (!optionalCommitAction.HasValue)
            {
                return false;
            }

            var commitAction = optionalCommitAction.Value;
            // The iterator check also requires one incoming and one outgoing loop flow, which Fix
            // later relies on when it calls Single and First.
            return IsCommittingTheLoopIteratorVariable(commitAction)
                   && IsNotInNestedLoop(commitAction)
                   && commitAction.Container.IsNotFollowedByCallAction()
                   && commitAction.Container.IsNotFollowingDecision()
                   && commitAction.Container.HasLinearSequenceFlow();
        }

        private static Option<CommitAction> CastToCommitAction(ILocation location)
        {
            // Yields None for a location that is not a document location, a non-action object, or
            // another kind of action, so the commit is skipped.
            return (location as DocumentLocation)?.Object is ActionActivity activity && activity.Action is CommitAction commitAction
                ? Option.Some(commitAction)
                : Option.None;
        }

        private static bool IsNotInNestedLoop(CommitAction commit)
        {
            // The chain goes from the activity to its collection to the loop, so the commit must
            // sit directly in the loop. The loop's own collection must not belong to another loop.
            return commit.Container.Container.Container is LoopedActivity loop && !(loop.Container.Container is LoopedActivity);
        }

        private static bool IsCommittingTheLoopIteratorVariable(CommitAction commit)
        {
            if (commit.Container.Container.Container is LoopedActivity loop
                && loop.LoopSource is IterableList loopSource
                && LoopHasValidFlows(loop))
            {
                // Name and type must both match. For example, iterating Orders with iterator Order
                // passes when the commit is on Order, but committing another variable of the same
                // type fails.
                return loopSource.VariableName == commit.CommitVariableName
                       && loopSource.VariableDataType == commit.GetVariableType(commit.CommitVariableName);
            }

            return false;
        }

        private static bool LoopHasValidFlows(LoopedActivity loop)
        {
            return loop.GetIncomingSequenceFlows().Count == 1
                   && loop.GetOutgoingSequenceFlows().Count == 1;
        }

        /// <inheritdoc />
        public IBestPracticeBotFixResult Fix(BestPracticeBotRecommendation recommendation)
        {
            // Locations that are not commit actions are dropped; since Select is deferred, each
            // move happens only when the sequence is enumerated.
            var commitActions = FixableLocations(recommendation)
                .Select(CastToCommitAction)
                .Where(o => o.HasValue).Select(o => Fix(o.Value, recommendation));

            var fixedCommits = commitActions.Separated(Environment.NewLine);

            return new BestPracticeBotFixResult(recommendation.Code, fixedCommits);
        }

        /// <inheritdoc />
        public Option<bool> UserFixChoice { get; set; }

        private string Fix(CommitAction commitAction, BestPracticeBotRecommendation recommendation)
        {
            var loop = MicroflowFixerUtils.GetLoop(commitAction.Container);
            // Read before moving because the loop may be deleted below; the cast relies on CanFix
            // having checked for an IterableList.
            var listVariableName = ((IterableList)loop.LoopSource).ListVariableName;
            if (DoesLoopOnlyContain(loop, commitAction))
            {
                MoveActivityOutOfLoopAndRemoveLoop(loop, commitAction.Container);
            }
            else
            {
                MoveActivityOutOfLoop(commitAction.Container, loop);
            }

            ReconfigureCommitAction(commitAction, listVariableName);

            return $"Moved activity {commitAction.Container.Caption} out of the loop and reconfigured it to commit the whole list";
        }

        private bool DoesLoopOnlyContain(LoopedActivity loop, CommitAction commitAction)
        {
            // True only when the loop holds exactly one object and the commit's activity lies in
            // that collection.
            return loop.ObjectCollection.Objects.Count == 1 &&
                commitAction.Container.Container == loop.ObjectCollection;
        }

        private void MoveActivityOutOfLoopAndRemoveLoop(LoopedActivity loop, ActionActivity activity)
        {
            activity.MoveToCollection(loop.Container);

            // The origin of the single incoming flow is kept before Delete. Afterwards the
            // activity is inserted on that origin's outgoing flow, and Single throws unless there
            // is exactly one.
            var incomingFlow = loop.GetIncomingSequenceFlows().Single().Origin;
            loop.Delete();

            incomingFlow.GetOutgoingSequenceFlows().Single().InsertExistingMicroflowObject(activity);
        }

        private void MoveActivityOutOfLoop(ActionActivity activity, LoopedActivity loop)
        {
            // An activity with exactly one flow in and one out is detached; otherwise its
            // deletable flows on both sides are deleted.
            if (activity.GetIncomingSequenceFlows().Count == 1 && activity.GetOutgoingSequenceFlows().Count == 1)
            {
                activity.DetachFromFlow();
            }
            else
            {
                DeleteFlows(activity.GetIncomingSequenceFlows());
                DeleteFlows(activity.GetOutgoingSequenceFlows());
            }

            // CanFix ensured exactly one outgoing loop flow.
            var outgoingFlow = loop.GetOutgoingSequenceFlows().First();
            MoveActivity(activity, loop, outgoingFlow);
        }

        private static void DeleteFlows(IEnumerable<SequenceFlow> flows)
        {
            foreach (var flow in flows.Where(flow => flow.CanBeDeleted()))
            {
                flow.Delete();
            }
        }

        private void MoveActivity(ActionActivity activity, LoopedActivity loop, SequenceFlow outgoingFlow)
        {
            activity.MoveToCollection(loop.Container);
            activity.SetMiddlePoint(outgoingFlow.GetMiddlePoint());
            outgoingFlow.InsertExistingMicroflowObject(activity);
        }

        private static void ReconfigureCommitAction(CommitAction commitAction, string listVariableName)
        {
            // The commit now targets the whole list instead of one iterated object.
            commitAction.CommitVariableName = listVariableName;
        }
    }
}
