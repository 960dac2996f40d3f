/*
 * Offers a fix for a Commit activity inside a loop that commits the loop's iterator object. CanFix
 * requires a single, non-nested loop over a list with exactly one flow in and one out. The
 * committed variable must match the iterator in name and type. There must be no call action
 * downstream and no decision upstream, and the activity must have at most one flow in and out. Fix
 * moves the activity behind the loop, deleting the loop when the activity is its only object, and
 * points it at the whole list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers.Microflow
{
    internal class MXP005CommitInLoopAssistProblemFixer : FixerBase, IStaticCodeAnalysisFixer
    {
        public string Description => "Zenranix Assist: Move Commit activity outside of the loop";
        public string ShortDescription => "Move the Commit";

        protected override bool CanFix(ILocation location)
        {
            var optionalCommitAction = CastToCommitAction(location);
            if (optionalCommitAction.HasValue)
            {
                var commit = optionalCommitAction.Value;
                // Evaluation stops at the first false condition; the last three checks look at the
                // activity that holds the commit.
                return IsCommittingTheLoopIteratorVariable(commit)
                    && IsNotInNestedLoop(commit)
                    && commit.Container.IsNotFollowedByCallAction()
                    && commit.Container.IsNotFollowingDecision()
                    && commit.Container.HasLinearSequenceFlow();
            }
            return false;
        }

        private static Option<CommitAction> CastToCommitAction(ILocation location)
        {
            return (location as DocumentLocation)?.Object is ActionActivity actionActivity && actionActivity.Action is CommitAction commitAction ? Option.Some(commitAction) : Option.None;
        }

        private static bool IsNotInNestedLoop(CommitAction commit)
        {
            // This returns false when the activity is not directly in a loop, as well as when that
            // loop sits inside another loop.
            return commit.Container.Container.Container is LoopedActivity loop && !(loop.Container.Container is LoopedActivity);
        }

        private static bool IsCommittingTheLoopIteratorVariable(CommitAction commit)
        {
            if (commit.Container.Container.Container is LoopedActivity loop)
            {
                if (loop.LoopSource is IterableList loopSource && LoopHasValidFlows(loop))
                {
                    return loopSource.VariableName == commit.CommitVariableName && loopSource.VariableDataType == commit.GetVariableType(commit.CommitVariableName);
                }
            }
            return false;
        }

        private static bool LoopHasValidFlows(LoopedActivity loop)
        {
            // Exactly one incoming and one outgoing loop flow is needed. The move code later
            // relies on these through Single and First.
            const int defaultFlowCount = 1;
            return loop.GetIncomingSequenceFlows().Count == defaultFlowCount && loop.GetOutgoingSequenceFlows().Count == defaultFlowCount;
        }

        public StaticCodeAnalysisFixResult Fix(PerformanceBotRecommendation problem)
        {
            // Locations not holding a commit action are skipped, and the per-location messages are
            // joined one per line.
            var result = FixableLocations(problem).Select(CastToCommitAction).Where(o => o.HasValue).Select(o => Fix(o.Value, problem)).Separated(Environment.NewLine);
            return new StaticCodeAnalysisFixResult(result);
        }

        [SuppressMessage("ReSharper", "PossibleMultipleEnumeration")]
        private string Fix(CommitAction commitAction, PerformanceBotRecommendation recommendation)
        {
            var loop = MicroflowFixerUtils.GetLoop(commitAction.Container);
            // The list variable name is read here, before the branch below may delete the loop.
            var variableName = ((IterableList)loop.LoopSource).ListVariableName;
            // A loop holding only this commit is removed entirely; otherwise the activity leaves
            // and the loop stays.
            if (DoesLoopOnlyContain(loop, commitAction))
            {
                MoveActivityOutOfLoopAndRemoveLoop(loop, commitAction.Container);
            }
            else
            {
                MoveActivityOutOfLoop(commitAction.Container, loop);
            }
            ReconfigureCommitAction(commitAction, variableName);
            return recommendation.Code + ": Moved activity " + commitAction.Container.Caption + " out of the loop and reconfigured it to commit the whole list";
        }

        private bool DoesLoopOnlyContain(LoopedActivity loop, CommitAction commitAction)
        {
            // A loop holding the commit plus, for example, a log activity counts 2 and keeps the
            // loop. The second test makes sure the single object is this activity.
            return loop.ObjectCollection.Objects.Count == 1 && commitAction.Container.Container == loop.ObjectCollection;
        }

        private void MoveActivityOutOfLoopAndRemoveLoop(LoopedActivity loop, ActionActivity activity)
        {
            // The activity is moved into the loop's own container before the loop is deleted.
            activity.MoveToCollection(loop.Container);
            // The origin is captured before Delete because it is found through the loop's incoming
            // flow.
            var flowOriginBeforeLoop = loop.GetIncomingSequenceFlows().Single().Origin;
            loop.Delete();
            // Single throws unless the origin has exactly one outgoing flow once the loop is gone.
            // The activity is inserted into that flow.
            flowOriginBeforeLoop.GetOutgoingSequenceFlows().Single().InsertExistingMicroflowObject(activity);
        }

        private void MoveActivityOutOfLoop(ActionActivity activity, LoopedActivity loop)
        {
            // With one flow in and one out, DetachFromFlow takes the activity off its flow.
            // Otherwise its flows are deleted, skipping any for which CanBeDeleted is false.
            if (activity.GetIncomingSequenceFlows().Count == 1 && activity.GetOutgoingSequenceFlows().Count == 1)
            {
                activity.DetachFromFlow();
            }
            else
            {
                DeleteFlows(activity.GetIncomingSequenceFlows());
                DeleteFlows(activity.GetOutgoingSequenceFlows());
            }

            // First throws if the loop has no outgoing flow; CanFix has required exactly one.
            var outgoingFlowAfterLoop = loop.GetOutgoingSequenceFlows().First();

            MoveActivity(activity, loop, outgoingFlowAfterLoop);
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
            // The activity changes collection, is centred on the flow's middle point and is then
            // inserted into that flow.
            activity.SetMiddlePoint(outgoingFlow.GetMiddlePoint());
            outgoingFlow.InsertExistingMicroflowObject(activity);
        }

        private static void ReconfigureCommitAction(CommitAction commitAction, string listVariableName)
        {
            // Only the variable name changes; the commit's event setting is kept.
            commitAction.CommitVariableName = listVariableName;
        }
    }
}
