/*
 * Generic action entry that sets the inserted activity's action by type alone, without calling the
 * ConfigureAction hook, and reports that user input is needed. Its label and group both come from
 * the prototype's group.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class FoldedMicroflowActionRecommendation<TAction> :
        FoldedMicroflowRecommendation<ActionActivity>
        where TAction : MicroflowAction
    {
        public FoldedMicroflowActionRecommendation(MicroflowObjectRecommendation<ActionActivity> prototype) : base(
            prototype)
        {
        }

        protected override bool ConfigureInsertedObject(ActionActivity insertedObject)
        {
            ActionActivity.SetActionType(insertedObject, typeof(TAction));

            return true;
        }
    }
}
