/*
 * Builds the folded "Other microflow" entry for a prototype. Applying it inserts an activity
 * holding a new MicroflowCallAction created for that activity.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    internal static class FoldedMicroflowCallActionRecommendation
    {
        public static FoldedGenericActionRecommendation<MicroflowCallAction> Create(
            MicroflowObjectRecommendation<ActionActivity> prototype)
            => new FoldedGenericActionRecommendation<MicroflowCallAction>(prototype, "Other microflow", CreateAction);

        private static MicroflowCallAction CreateAction(ActionActivity insertedObject)
            => new MicroflowCallAction(insertedObject);
    }
}
