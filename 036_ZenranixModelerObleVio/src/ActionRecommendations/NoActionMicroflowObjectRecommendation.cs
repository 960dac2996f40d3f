/*
 * Base for object kinds that are listed as recommendations but cannot be inserted. Both Apply and
 * ConfigureInsertedObject throw InvalidOperationException.
 */
using System;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public abstract class NoActionMicroflowObjectRecommendation<T> : MicroflowObjectRecommendation<T>
        where T : MicroflowObject
    {
        public override MicroflowRecommendationApplyResult Apply(ISuggestionPointView suggestionPointView)
        {
            throw new InvalidOperationException();
        }

        protected override Boolean ConfigureInsertedObject(T insertedObject)
        {
            throw new InvalidOperationException();
        }
    }
}
