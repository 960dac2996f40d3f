/*
 * Recommends a change-variable action that targets one variable by name. The name is shown in the
 * description and also written onto the created action.
 */
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MarsService;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class ChangeVariableActionRecommendation : MicroflowActionRecommendation<ChangeVariableAction>
    {
        private readonly string changeVariableName;

        public ChangeVariableActionRecommendation(string changeVariableName)
        {
            this.changeVariableName = changeVariableName;
        }

        public override string Description => $"Change \"{changeVariableName}\"";
        public override string RecommendationGroup => "Change variable";

        protected override void ConfigureAction(ChangeVariableAction action)
        {
            // After the shared base configuration, only the target variable name is filled in
            // here.
            base.ConfigureAction(action);
            action.ChangeVariableName = changeVariableName;
        }
    }
}
