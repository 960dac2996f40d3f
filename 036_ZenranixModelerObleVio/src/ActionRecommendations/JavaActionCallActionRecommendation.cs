/*
 * Recommends calling one Java action, listed under that action's name in the "Call Java action"
 * group. The injected creator builds the inserted activity's action for that Java action,
 * replacing the base type-based setup. The group uses ToTopNWithGeneric with a maximum size of 5,
 * and MakeGeneric gives the "Other Java action" entry.
 */
using System;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.JavaActions.CallActions;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class JavaActionCallActionRecommendation : MicroflowActionRecommendation<JavaActionCallAction>
    {
        private readonly JavaAction javaAction;
        private readonly IJavaActionCallActionCreator javaActionCreator;


        public JavaActionCallActionRecommendation(JavaAction javaAction,
            IJavaActionCallActionCreator javaActionCreator)
        {
            this.javaAction = javaAction;
            this.javaActionCreator = javaActionCreator;
        }


        public override String Description
            => this.javaAction.Name;

        public override String RecommendationGroup
            => "Call Java action";

        /// <summary>
        /// Overriding this skips the base ConfigureAction hook, so the creator alone decides how
        /// the call is set up.
        /// </summary>
        protected override Boolean ConfigureInsertedObject(ActionActivity insertedObject)
        {
            var createdAction = this.javaActionCreator.CreateAction(insertedObject, this.javaAction);
            insertedObject.Action = createdAction;
            return this.NeedsUserInput;
        }

        /// <summary>
        /// Input is needed when the action returns a non-void type or takes any parameter. A void
        /// action with zero parameters reports false; one with a return value or even a single
        /// parameter reports true.
        /// </summary>
        protected override Boolean NeedsUserInput => this.javaAction.ReturnType.ToDataType()
              != Common.DataType.Void || this.javaAction.Parameters.Count > 0;

        public override RecommendationGroupProperties GroupProperties =>
            new RecommendationGroupProperties(RecommendationTruncationMode.ToTopNWithGeneric, 5);

        public override MicroflowRecommendation MakeGeneric() =>
            FoldedJavaActionCallActionRecommendation.Create(this);
    }
}
