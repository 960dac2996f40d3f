/*
 * Builds at most one validation feedback recommendation from the object-typed variables in scope.
 * With no such variable it returns an empty list. Otherwise it passes on the recommended action
 * and, only when exactly one object variable exists, that variable's name.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class ValidationFeedbackActionRecommendationCreator : ComplexActionRecommendationCreatorBase<ValidationFeedbackActionModel>
    {
        protected override IEnumerable<MicroflowRecommendation> CreateInternal(
            ValidationFeedbackActionModel recommendedAction,
            IReadOnlyList<IVariable> scopeVariables,
            IMicroflowObject origin)
        {
            var objectsInScope = scopeVariables.Where(v => v.DataType.IsObject).ToList();

            var feedbackActionRecommendations = new List<MicroflowRecommendation>();
            if (!objectsInScope.Any())
            {
                return feedbackActionRecommendations;
            }

            feedbackActionRecommendations.Add(CreateRecommendation(objectsInScope, recommendedAction));

            return feedbackActionRecommendations;
        }

        private MicroflowRecommendation CreateRecommendation(
            List<IVariable> objectsInScope,
            ValidationFeedbackActionModel recommendedAction)
        {
            // Example: with a single object variable named Order the recommendation gets
            // Some("Order"); with two or more object variables it gets None.
            var objectName = objectsInScope.Count == 1
                ? Option.Some(objectsInScope.First().Name)
                : Option<string>.None;

            return new ValidationFeedbackActionRecommendation(recommendedAction, objectName);
        }
    }
}
