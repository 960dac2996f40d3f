/*
 * Recommends a change-object action on a named variable. ConfigureAction copies the variable name,
 * converts the model's commit setting to the action's commit enum, and copies the
 * refresh-in-client flag unchanged.
 */
using Zenranix.Modeler.Microflows.Actions;
using Model = Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using static Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.MicroflowObjectsExtensions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class ChangeObjectActionRecommendation : MicroflowActionRecommendation<ChangeAction>
    {
        private readonly Model.ChangeObjectActionModel changeObjectAction;
        private readonly string changeVariableName;

        public ChangeObjectActionRecommendation(Model.ChangeObjectActionModel changeObjectAction, string changeVariableName)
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
            // Commit goes through GetCommitEnum because the model and the action use different
            // enum types; RefreshInClient is a plain bool and is copied as is.
            action.Commit = changeObjectAction.Commit.GetCommitEnum();
            action.RefreshInClient = changeObjectAction.RefreshInClient;
        }
    }
}
