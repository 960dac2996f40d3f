/*
 * Builds validation feedback recommendations from the object-typed variables in scope. With no
 * such variable it returns an empty list. Otherwise it returns exactly one recommendation, which
 * names the object in advance only when a single object variable is in scope.
 */
using Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class ValidationFeedbackActionRecommendationCreator :
        ComplexActionRecommendationCreatorBase<ValidationFeedbackActionModel>
    {
        protected override IEnumerable<MicroflowRecommendation> CreateInternal(ValidationFeedbackActionModel recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // ToList takes one snapshot, so the emptiness check, Count and First all see the same
            // variables.
            var objectsInScope = scopeVariables.Where(v => v.DataType.IsObject).ToList();

            var microflowRecommendations = new List<MicroflowRecommendation>();

            if (!objectsInScope.Any())
                return microflowRecommendations;

            microflowRecommendations.Add(CreateRecommendation(objectsInScope, recommendedAction));
            return microflowRecommendations;
        }

        private MicroflowRecommendation CreateRecommendation(List<IVariable> objectsInScope, ValidationFeedbackActionModel recommendedAction)
        {
            // Example: scope variables order (object) and count (number) leave one object, so
            // Some("order") is passed; two object variables give Option.None.
            var optionalPredictedObject = objectsInScope.Count == 1 ? Option.Some(objectsInScope.First().Name) : Option.None;
            return new ValidationFeedbackActionRecommendation(recommendedAction, optionalPredictedObject);
        }
    }
}
