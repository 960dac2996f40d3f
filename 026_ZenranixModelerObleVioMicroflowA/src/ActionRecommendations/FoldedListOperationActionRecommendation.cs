/*
 * Builds the folded "Other list operation" entry for a list operation prototype. Inserting it
 * gives the activity a new ListOperationAction constructed with only that activity, while the
 * group name comes from the prototype.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    static class FoldedListOperationActionRecommendation
    {
        public static FoldedGenericActionRecommendation<ListOperationAction> Create(
            MicroflowObjectRecommendation<ActionActivity> prototype)
        {
            return new FoldedGenericActionRecommendation<ListOperationAction>(
                prototype,
                "Other list operation",
                CreateAction);
        }

        private static ListOperationAction CreateAction(ActionActivity insertedObject)
        {
            return new ListOperationAction(insertedObject);
        }
    }
}
