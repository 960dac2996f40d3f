/*
 * Recommends a change-variable action: the description names the target variable, and
 * ConfigureAction writes that same name onto the action after the base configuration.
 */
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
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
            base.ConfigureAction(action);
            action.ChangeVariableName = changeVariableName;
        }
    }
}
