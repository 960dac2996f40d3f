/*
 * Builds the folded "Other Java action" entry for a Java action call prototype. Inserting it gives
 * the activity a new JavaActionCallAction constructed with only that activity, while the group
 * name comes from the prototype.
 */
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    static class FoldedJavaActionCallActionRecommendation
    {
        public static FoldedGenericActionRecommendation<JavaActionCallAction> Create(
            MicroflowObjectRecommendation<ActionActivity> prototype)
        {
            return new FoldedGenericActionRecommendation<JavaActionCallAction>(
                prototype,
                "Other Java action",
                CreateAction);
        }

        private static JavaActionCallAction CreateAction(ActionActivity insertedObject)
        {
            return new JavaActionCallAction(insertedObject);
        }
    }
}
