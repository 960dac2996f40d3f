/*
 * Builds the folded "Other change list action" entry for a change list prototype. The entry keeps
 * the prototype's group, and on insertion it gives the activity a new ChangeListAction constructed
 * with only that activity.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    static class FoldedChangeListActionRecommendation
    {
        public static FoldedGenericActionRecommendation<ChangeListAction> Create(
            MicroflowObjectRecommendation<ActionActivity> prototype)
        {
            return new FoldedGenericActionRecommendation<ChangeListAction>(
                prototype,
                "Other change list action",
                CreateAction);
        }

        private static ChangeListAction CreateAction(ActionActivity insertedObject)
        {
            return new ChangeListAction(insertedObject);
        }
    }
}
