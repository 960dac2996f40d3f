/*
 * Base for object recommendations that cannot be applied: both Apply and ConfigureInsertedObject
 * throw InvalidOperationException. Only the inherited label, group, object type and MakeGeneric
 * remain usable.
 */
using System;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public abstract class NoActionMicroflowObjectRecommendation<T> : MicroflowObjectRecommendation<T>
        where T : MicroflowObject
    {
        public override MicroflowRecommendationApplyResult Apply(
            ISuggestionPointView suggestionPointView)
        {
            throw new InvalidOperationException();
        }

        protected override bool ConfigureInsertedObject(T insertedObject)
        {
            throw new InvalidOperationException();
        }
    }
}
