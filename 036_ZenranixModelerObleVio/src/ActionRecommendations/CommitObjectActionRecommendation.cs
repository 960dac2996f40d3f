/*
 * Recommends committing one named variable. The constructor keeps a model of commit settings and
 * the variable name. When the action is inserted, ConfigureAction copies the events and refresh
 * settings and the variable name onto the new commit action, after the base configuration has run.
 * Apply then reports that no user input is needed.
 */
using System;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class CommitObjectActionRecommendation : MicroflowActionRecommendation<CommitAction>
    {
        private readonly CommitObjectActionModel commitObjectAction;
        private readonly String commitVariableName;

        public CommitObjectActionRecommendation(CommitObjectActionModel commitObjectAction, String
            commitVariableName)
        {
            this.commitObjectAction = commitObjectAction;
            this.commitVariableName = commitVariableName;
        }

        public override String Description
            => "Commit \"" + this.commitVariableName + "\"";

        public override String RecommendationGroup
            => "Commit object(s)";

        protected override Boolean NeedsUserInput => false;

        /// <summary>
        /// Called from the base ConfigureInsertedObject while Apply runs, so these values are set
        /// before the inserted action is returned to the caller.
        /// </summary>
        protected override void ConfigureAction(CommitAction action)
        {
            base.ConfigureAction(action);
            action.WithEvents = this.commitObjectAction.WithEvents;
            action.RefreshInClient = this.commitObjectAction.RefreshInClient;
            action.CommitVariableName = this.commitVariableName;
        }
    }
}
