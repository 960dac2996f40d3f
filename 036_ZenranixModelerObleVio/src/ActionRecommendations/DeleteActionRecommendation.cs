/*
 * Recommends deleting one named variable. The name given at construction appears quoted in the
 * description and is written onto the inserted delete action. No further user input is requested.
 */
using System;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class DeleteActionRecommendation : MicroflowActionRecommendation<DeleteAction>
    {
        /// <summary>
        /// Used both for the shown text and for the action's DeleteVariableName, so the two always
        /// match.
        /// </summary>
        readonly String variableToDelete;

        public DeleteActionRecommendation(String deleteVariableName)
        {
            this.variableToDelete = deleteVariableName;
        }


        public override String Description
            => "Delete \"" + this.variableToDelete + "\"";

        public override String RecommendationGroup
            => "Delete object(s)";

        protected override Boolean NeedsUserInput => false;

        protected override void ConfigureAction(DeleteAction action)
        {
            base.ConfigureAction(action);
            action.DeleteVariableName = this.variableToDelete;
        }
    }
}
