/*
 * Fixer that moves a commit out of a loop. A Change Object action stops committing the loop's
 * iterator variable, and a single Commit action for the whole iterated list is placed after the
 * loop. CanFix accepts a change action only when all of these hold: it sits directly in a list
 * loop that is not nested; it commits the iterator and changes at least one member; it has no
 * decision upstream and no call action downstream; and it has at most one incoming and one
 * outgoing flow. Fix rewrites every fixable location and joins the messages with newlines.
 */
using System;
using System.Linq;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Fixers;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Microflow;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Performance.Microflow
{
    internal class MXP004CommittingChangeObjectInLoopFixer : FixerBase, IBestPracticeBotFixer
    {
        public string Description => "Maia: Commit changed objects in a batch outside of the loop";
        public string ShortDescription => "Fix the Commit";
        public Option<string> UserOptionMessage => Option.None;

        protected override bool CanFix(ILocation location)
        {
            // The checks run left to right and stop at the first failure, so the graph walks run
            // only for actions already known to sit in a suitable loop.
            return CastToChangeObjectAction(location) is { HasValue: true } opt &&
                   IsChangeWithCommitWithinLoop(opt.Value) &&
                   IsCommittingTheLoopIteratorVariable(opt.Value) &&
                   IsNotInNestedLoop(opt.Value) &&
                   opt.Value.Container.IsNotFollowedByCallAction() &&
                   opt.Value.Container.IsNotFollowingDecision() &&
                   opt.Value.Container.HasLinearSequenceFlow();
        }

        private static Option<ChangeAction> CastToChangeObjectAction(ILocation location)
        {
            if (location is DocumentLocation { Object: ActionActivity { Action: ChangeAction action } })
            {
                return action;
            }

            return Option.None;
        }

        private static bool IsCommittingTheLoopIteratorVariable(ChangeAction changeAction)
        {
            if (changeAction.Container.Container.Container is LoopedActivity { LoopSource: IterableList iterableList })
            {
                // Both the name and the type must match, so a variable with the same name but
                // another type is rejected.
                return iterableList.VariableName == changeAction.ChangeVariableName &&
                       iterableList.VariableDataType == changeAction.GetVariableType(changeAction.ChangeVariableName);
            }

            return false;
        }

        private static bool IsNotInNestedLoop(ChangeAction changeAction)
        {
            // True only when the loop's own parent container is not a loop. A change action
            // outside any loop gives false.
            return changeAction.Container.Container.Container is LoopedActivity loop &&
                   loop.Container.Container is not LoopedActivity;
        }

        public IBestPracticeBotFixResult Fix(BestPracticeBotRecommendation recommendation)
        {
            var message = FixableLocations(recommendation)
                          .Select(CastToChangeObjectAction)
                          .Where(o => o.HasValue)
                          .Select(o => this.Fix(o.Value, recommendation))
                          .Separated(Environment.NewLine);
            return new BestPracticeBotFixResult(recommendation.Code, message, Option.None);
        }

        public Option<bool> UserFixChoice { get; set; }

        private string Fix(ChangeAction changeAction, BestPracticeBotRecommendation recommendation)
        {
            // The commit is created first because it copies the events setting from the change
            // action's Commit value. If Commit were reset to No first, WithEvents would be true
            // even for YesWithoutEvents.
            CreateCommitActionAfterLoop(MicroflowFixerUtils.GetLoop(changeAction.Container), changeAction);
            ReconfigureChangeObjectActivity(changeAction);
            return $"The Change Object activity '{changeAction.Container.Caption}' does not do a commit anymore and the Commit activity is placed outside the loop.";
        }

        private void CreateCommitActionAfterLoop(LoopedActivity loop, ChangeAction changeAction)
        {
            var iterableList = (IterableList) loop.LoopSource;
            var commitActivity = new ActionActivity(loop.GetMicroflow().ObjectCollection);
            // Commits the whole list variable once, instead of committing each iterator object on
            // every pass.
            var commitAction = new CommitAction(commitActivity) {CommitVariableName = iterableList.ListVariableName, WithEvents = changeAction.Commit != CommitEnum.YesWithoutEvents};
            commitActivity.Action = commitAction;
            loop.GetMicroflow().ObjectCollection.AddMicroflowObject(commitActivity);
            commitActivity.MoveToRightOf(loop);
            // Only the loop's first outgoing flow is used.
            var outgoingFlow = Option.From(loop.GetOutgoingSequenceFlows().FirstOrDefault());
            MoveToSequenceFlowAfterLoop(commitActivity, loop, outgoingFlow);
        }

        private void ReconfigureChangeObjectActivity(ChangeAction changeAction)
        {
            changeAction.Commit = CommitEnum.No;
        }

        private bool IsChangeWithCommitWithinLoop(ChangeAction change)
        {
            // Commit must be something other than No, and at least one member must be changed. The
            // variable-type check is in IsCommittingTheLoopIteratorVariable.
            return change.Container.Container.Container is LoopedActivity { LoopSource: IterableList loop } &&
                   change.Commit != CommitEnum.No &&
                   loop.VariableName == change.ChangeVariableName &&
                   IsChangingAtLeastOneMember(change);
        }

        private bool IsChangingAtLeastOneMember(ChangeAction change)
        {
            return change.Items.Any();
        }

        private void MoveToSequenceFlowAfterLoop(ActionActivity activity, LoopedActivity loop, Option<SequenceFlow> outgoingFlow)
        {
            if (outgoingFlow.HasValue)
            {
                // When there is an outgoing flow, the commit is spliced into it and moved to its
                // middle point, replacing the position set by MoveToRightOf. When there is none, a
                // new flow is created from the loop to the commit.
                activity.SetMiddlePoint(outgoingFlow.Value.GetMiddlePoint());
                outgoingFlow.Value.InsertExistingMicroflowObject(activity);
            }
            else
            {
                this.CreateSequenceFlow(loop, activity);
            }
        }

        private void CreateSequenceFlow(IMicroflowObject origin, IMicroflowObject destination)
        {
            origin.GetMicroflow().AddFlow(new SequenceFlow(origin.GetMicroflow(), origin, destination));
        }
    }
}
