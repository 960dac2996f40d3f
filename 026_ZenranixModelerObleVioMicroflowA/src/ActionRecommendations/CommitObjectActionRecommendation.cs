/*
 * Recommends a commit action for one variable. It needs no user input, and ConfigureAction copies
 * the model's WithEvents and RefreshInClient flags plus the variable name onto the action after
 * the base configuration runs.
 */
using Zenranix.Modeler.Microflows.Actions;
using Model = Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class CommitObjectActionRecommendation : MicroflowActionRecommendation<CommitAction>
    {
        private readonly Model.CommitObjectActionModel commitObjectAction;
        private readonly string commitVariableName;

        public CommitObjectActionRecommendation(Model.CommitObjectActionModel commitObjectAction, string commitVariableName)
        {
            this.commitObjectAction = commitObjectAction;
            this.commitVariableName = commitVariableName;
        }

        public override string Description => $"Commit \"{commitVariableName}\"";

        public override string RecommendationGroup => "Commit object(s)";

        protected override bool NeedsUserInput => false;

        protected override void ConfigureAction(CommitAction action)
        {
            base.ConfigureAction(action);
            // Both flags come straight from the MARS model, so the action mirrors how the model
            // was built.
            action.WithEvents = commitObjectAction.WithEvents;
            action.RefreshInClient = commitObjectAction.RefreshInClient;
            action.CommitVariableName = commitVariableName;
        }
    }
}
