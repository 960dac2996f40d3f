/*
 * Builds the folded "Other Java action" entry for a prototype. Applying it inserts an activity
 * holding a new JavaActionCallAction created for that activity.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.JavaActions.CallActions;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    internal static class FoldedJavaActionCallActionRecommendation
    {
        public static FoldedGenericActionRecommendation<JavaActionCallAction> Create(
            MicroflowObjectRecommendation<ActionActivity> prototype)
            => new FoldedGenericActionRecommendation<JavaActionCallAction>(prototype, "Other Java action",
                    CreateAction);

        private static JavaActionCallAction CreateAction(ActionActivity insertedObject)
            => new JavaActionCallAction(insertedObject);
    }
}
