/*
 * Recommends calling one specific Java action. On insertion it asks the injected creator for a
 * call action bound to that Java action, assigns it to the new activity, and reports whether input
 * is still needed.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class JavaActionCallActionRecommendation : MicroflowActionRecommendation<JavaActionCallAction>
    {
        private readonly JavaAction javaAction;
        private readonly IJavaActionCallActionCreator javaActionCreator;

        /// <summary>
        /// The label is the Java action's name.
        /// </summary>
        public override string Description => javaAction.Name;

        public override string RecommendationGroup => "Call Java action";

        public JavaActionCallActionRecommendation(JavaAction javaAction,
            IJavaActionCallActionCreator javaActionCreator)
        {
            this.javaAction = javaAction;
            this.javaActionCreator = javaActionCreator;
        }

        protected override bool ConfigureInsertedObject(ActionActivity insertedObject)
        {
            JavaActionCallAction javaActionCallAction =
                javaActionCreator.CreateAction(insertedObject, javaAction);
            insertedObject.Action = javaActionCallAction;

            return NeedsUserInput;
        }

        /// <summary>
        /// Input is needed when the Java action returns a value or takes parameters. A void action
        /// with zero parameters is inserted as complete.
        /// </summary>
        protected override bool NeedsUserInput =>
            javaAction.ReturnType.ToDataType() != DataType.Void || javaAction.Parameters.Count > 0;

        /// <summary>
        /// Uses ToTopNWithGeneric with a maximum size of 5; MakeGeneric folds this into the "Other
        /// Java action" entry built from this recommendation.
        /// </summary>
        public override RecommendationGroupProperties GroupProperties =>
            new RecommendationGroupProperties(RecommendationTruncationMode.ToTopNWithGeneric, 5);

        public override MicroflowRecommendation MakeGeneric()
        {
            return FoldedJavaActionCallActionRecommendation.Create(this);
        }
    }
}
