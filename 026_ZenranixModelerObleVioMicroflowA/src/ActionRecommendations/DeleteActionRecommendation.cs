/*
 * Recommends a delete action for one named variable. It fills in that variable name on the new
 * action and reports that no further user input is needed once the activity is placed.
 */
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class DeleteActionRecommendation : MicroflowActionRecommendation<DeleteAction>
    {
        private readonly string variableToDelete;

        public DeleteActionRecommendation(string deleteVariableName)
        {
            variableToDelete = deleteVariableName;
        }

        /// <summary>
        /// For a variable named order, the label reads Delete "order", quotes included.
        /// </summary>
        public override string Description => "Delete \"" + variableToDelete + "\"";

        public override string RecommendationGroup => "Delete object(s)";

        protected override bool NeedsUserInput => false;

        protected override void ConfigureAction(DeleteAction action)
        {
            base.ConfigureAction(action);

            action.DeleteVariableName = variableToDelete;
        }
    }
}
