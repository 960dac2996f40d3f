/*
 * Builds the folded "Other microflow" entry for a microflow call prototype. Inserting it gives the
 * activity a new MicroflowCallAction constructed with only that activity, while the group name
 * comes from the prototype.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    static class FoldedMicroflowCallActionRecommendation
    {
        public static FoldedGenericActionRecommendation<MicroflowCallAction> Create(
            MicroflowObjectRecommendation<ActionActivity> prototype)
        {
            return new FoldedGenericActionRecommendation<MicroflowCallAction>(
                prototype,
                "Other microflow",
                CreateAction);
        }

        private static MicroflowCallAction CreateAction(ActionActivity insertedObject)
        {
            return new MicroflowCallAction(insertedObject);
        }
    }
}
