/*
 * Builds the folded "Other list operation" entry for a prototype. Applying it inserts an activity
 * holding a new ListOperationAction created for that activity.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    internal static class FoldedListOperationActionRecommendation
    {
        public static FoldedGenericActionRecommendation<ListOperationAction> Create(
            MicroflowObjectRecommendation<ActionActivity> prototype)
            => new FoldedGenericActionRecommendation<ListOperationAction>(prototype, "Other list operation",
                    CreateAction);

        private static ListOperationAction CreateAction(ActionActivity insertedObject)
            => new ListOperationAction(insertedObject);
    }
}
