/*
 * Builds the folded "Other change list action" entry for a prototype recommendation. Applying that
 * entry inserts an activity whose action is a new ChangeListAction, created for that activity by
 * CreateAction.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    internal static class FoldedChangeListActionRecommendation
    {
        public static FoldedGenericActionRecommendation<ChangeListAction> Create(
            MicroflowObjectRecommendation<ActionActivity> prototype)
            => new FoldedGenericActionRecommendation<ChangeListAction>(prototype, "Other change list action", CreateAction);

        private static ChangeListAction CreateAction(ActionActivity insertedObject)
            => new ChangeListAction(insertedObject);
    }
}
