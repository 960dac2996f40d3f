/*
 * Recommends a change-object action on a named variable. It copies the commit mode and the
 * refresh-in-client flag from the model onto the created ChangeAction.
 */
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MarsService;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class ChangeObjectActionRecommendation : MicroflowActionRecommendation<ChangeAction>
    {
        private readonly ChangeObjectActionModel changeObjectAction;
        private readonly string changeVariableName;

        public ChangeObjectActionRecommendation(ChangeObjectActionModel changeObjectAction, string changeVariableName)
        {
            this.changeObjectAction = changeObjectAction;
            this.changeVariableName = changeVariableName;
        }

        public override string Description => $"Change \"{changeVariableName}\"";
        public override string RecommendationGroup => "Change object";

        protected override void ConfigureAction(ChangeAction action)
        {
            base.ConfigureAction(action);
            action.ChangeVariableName = changeVariableName;
            // The model's commit setting is converted to the action's enum with GetCommitEnum,
            // while RefreshInClient is copied unchanged.
            action.Commit = changeObjectAction.Commit.GetCommitEnum();
            action.RefreshInClient = changeObjectAction.RefreshInClient;
        }
    }
}
