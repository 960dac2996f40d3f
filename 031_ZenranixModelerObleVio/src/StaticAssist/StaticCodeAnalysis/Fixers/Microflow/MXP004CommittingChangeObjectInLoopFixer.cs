/*
 * Offers a fix for a Change Object activity inside a loop that commits the loop's iterator object
 * on each pass. CanFix accepts a change action only when its activity sits directly in a loop over
 * a list, changes at least one member of the iterator variable with a commit, is not in a nested
 * loop, has no call action downstream and no decision upstream, and has at most one flow in and
 * one out. For each such location, Fix adds one Commit activity for the whole list after the loop
 * and then turns off the change action's own commit.
 */
using System;
using System.Linq;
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
    internal class MXP004CommittingChangeObjectInLoopFixer : FixerBase, IStaticCodeAnalysisFixer
    {
        public string Description => "Zenranix Assist: Commit changed objects in a batch outside of the loop";
        public string ShortDescription => "Fix the Commit";

        protected override bool CanFix(ILocation location)
        {
            var optionalChangeAction = CastToChangeObjectAction(location);
            if (optionalChangeAction.HasValue)
            {
                var changeAction = optionalChangeAction.Value;
                // Every condition must hold; the flow-shape checks run on the activity that holds
                // the action.
                return IsChangeWithCommitWithinLoop(changeAction)
                    && IsCommittingTheLoopIteratorVariable(changeAction)
                    && IsNotInNestedLoop(changeAction)
                    && changeAction.Container.IsNotFollowedByCallAction()
                    && changeAction.Container.IsNotFollowingDecision()
                    && changeAction.Container.HasLinearSequenceFlow();
            }
            return false;
        }

        private static Option<ChangeAction> CastToChangeObjectAction(ILocation location)
        {
            return (location as DocumentLocation)?.Object is ActionActivity actionActivity && actionActivity.Action is ChangeAction changeAction ? Option.Some(changeAction) : Option.None;
        }

        private static bool IsCommittingTheLoopIteratorVariable(ChangeAction changeAction)
        {
            // Container.Container.Container runs from action to activity, to the loop's object
            // collection, to the loop itself. Beyond matching names, the iterator's data type must
            // equal the type the change action resolves for its variable.
            return changeAction.Container.Container.Container is LoopedActivity loop
                && loop.LoopSource is IterableList loopSource
                && loopSource.VariableName == changeAction.ChangeVariableName
                && loopSource.VariableDataType == changeAction.GetVariableType(changeAction.ChangeVariableName);
        }

        private static bool IsNotInNestedLoop(ChangeAction changeAction)
        {
            // This also returns false when the action is not directly inside a loop at all. That
            // makes it a second in-loop test as well as the nesting test.
            return changeAction.Container.Container.Container is LoopedActivity loop && !(loop.Container.Container is LoopedActivity);
        }

        public StaticCodeAnalysisFixResult Fix(PerformanceBotRecommendation problem)
        {
            // Each location that holds a change action is fixed in turn, and the messages are
            // joined one per line. Locations holding other kinds of object are skipped.
            var result = FixableLocations(problem).Select(CastToChangeObjectAction).Where(o => o.HasValue).Select(o => Fix(o.Value, problem)).Separated(Environment.NewLine);
            return new StaticCodeAnalysisFixResult(result);
        }

        [SuppressMessage("ReSharper", "PossibleMultipleEnumeration")]
        private string Fix(ChangeAction changeAction, PerformanceBotRecommendation recommendation)
        {
            // The commit is created before the change is reconfigured because its WithEvents
            // setting reads changeAction.Commit. Reversed, Commit would already be No, and events
            // would always be on.
            CreateCommitActionAfterLoop(MicroflowFixerUtils.GetLoop(changeAction.Container), changeAction);
            ReconfigureChangeObjectActivity(changeAction);
            return recommendation.Code + ": The Change Object activity '" + changeAction.Container.Caption + "' does not do a commit anymore and the Commit activity is placed outside the loop.";
        }

        private void CreateCommitActionAfterLoop(LoopedActivity loop, ChangeAction changeAction)
        {
            // The cast throws unless the loop source is an IterableList, which CanFix requires.
            var loopSource = (IterableList)loop.LoopSource;
            var commitActionContainer = new ActionActivity(loop.GetMicroflow().ObjectCollection);
            // The new action commits the list the loop iterates, not the iterator. Events stay on
            // unless the change committed without them: YesWithoutEvents gives false, and any
            // other non-No value gives true.
            var commitAction = new CommitAction(commitActionContainer) { CommitVariableName = loopSource.ListVariableName, WithEvents = changeAction.Commit != CommitEnum.YesWithoutEvents };
            commitActionContainer.Action = commitAction;
            loop.GetMicroflow().ObjectCollection.AddMicroflowObject(commitActionContainer);

            commitActionContainer.MoveToRightOf(loop);

            // Only the first outgoing flow is used. When the loop has none, a new flow from the
            // loop to the commit activity is created instead.
            var loopOutgoingFlow = Option.From(loop.GetOutgoingSequenceFlows().FirstOrDefault());
            MoveToSequenceFlowAfterLoop(commitActionContainer, loop, loopOutgoingFlow);
        }

        private void ReconfigureChangeObjectActivity(ChangeAction changeAction)
        {
            changeAction.Commit = CommitEnum.No;
        }

        private bool IsChangeWithCommitWithinLoop(ChangeAction change)
        {
            // This checks the commit setting and the variable name but not the type;
            // IsCommittingTheLoopIteratorVariable adds the type check.
            return change.Container.Container.Container is LoopedActivity loop
                && loop.LoopSource is IterableList loopSource
                && change.Commit != CommitEnum.No
                && loopSource.VariableName == change.ChangeVariableName
                && IsChangingAtLeastOneMember(change);
        }

        private bool IsChangingAtLeastOneMember(ChangeAction change)
        {
            // A change action with no items sets no members, so it is not offered the fix.
            return change.Items.Any();
        }

        private void MoveToSequenceFlowAfterLoop(ActionActivity activity, LoopedActivity loop, Option<SequenceFlow> outgoingFlow)
        {
            if (outgoingFlow.HasValue)
            {
                // The activity is centred on the flow's middle point before being inserted into
                // that flow.
                activity.SetMiddlePoint(outgoingFlow.Value.GetMiddlePoint());
                outgoingFlow.Value.InsertExistingMicroflowObject(activity);
            }
            else
            {
                CreateSequenceFlow(loop, activity);
            }
        }

        private void CreateSequenceFlow(IMicroflowObject origin, IMicroflowObject destination)
        {
            // The flow runs from the loop to the commit activity and is added to the loop's
            // microflow.
            var flow = new SequenceFlow(origin.GetMicroflow(), origin, destination);
            origin.GetMicroflow().AddFlow(flow);
        }
    }
}
