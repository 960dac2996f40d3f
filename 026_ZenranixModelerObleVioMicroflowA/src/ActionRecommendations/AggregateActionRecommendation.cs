/*
 * Builds a recommendation that adds an aggregate action over a list variable. The constructor
 * keeps the variable's name, an optional attribute, the model's aggregate function and a name
 * generator. Description turns the function into a readable sentence, and ConfigureAction later
 * copies the same inputs onto the new AggregateAction. The attribute is copied only when the
 * function requires one, and the result variable gets a generated name that fits the microflow
 * containing the action.
 */
using System.ComponentModel;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using static Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.MicroflowObjectsExtensions;
using Model = Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using static Zenranix.Modeler.Microflows.Actions.AggregateActionExtensions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class AggregateActionRecommendation : MicroflowActionRecommendation<AggregateAction>
    {
        private readonly Model.AggregateListActionModel listAction;
        private readonly IMicroflowVariableNameGenerator nameGenerator;
        private readonly string variableName;
        private readonly AttributeIdentifier attributeIdentifier;

        public AggregateActionRecommendation(
            Model.AggregateListActionModel listAction,
            IVariable variable,
            IMicroflowVariableNameGenerator nameGenerator,
            AttributeIdentifier attributeIdentifier = null)
        {
            this.listAction = listAction;
            this.nameGenerator = nameGenerator;
            // Only the name string is kept, so the description and the action both use the name
            // the variable had when this recommendation was built.
            variableName = variable.Name;
            // Defaults to null; Count never reads it. Average, Sum, Maximum and Minimum read its
            // Name in Description, so those functions need it set.
            this.attributeIdentifier = attributeIdentifier;
        }

        public override string Description
        {
            get
            {
                switch (listAction.AggregateFunction)
                {
                    case MarsService.Model.AggregateFunctionType.Count:
                        return $"Count the number of objects in \"{variableName}\"";

                    case MarsService.Model.AggregateFunctionType.Average:
                        return $"Calculate the average \"{attributeIdentifier.Name}\" of all \"{variableName}\"";

                    case MarsService.Model.AggregateFunctionType.Sum:
                        return $"Calculate the sum of the \"{attributeIdentifier.Name}\" of all \"{variableName}\"";

                    case MarsService.Model.AggregateFunctionType.Maximum:
                        return $"Calculate the maximum \"{attributeIdentifier.Name}\" of all \"{variableName}\"";

                    case MarsService.Model.AggregateFunctionType.Minimum:
                        return $"Calculate the minimum \"{attributeIdentifier.Name}\" of all \"{variableName}\"";

                    default:
                        // Any function value outside the five handled cases throws, carrying the
                        // property name rather than the value.
                        throw new InvalidEnumArgumentException(nameof(listAction.AggregateFunction));
                }
            }
        }

        protected override bool NeedsUserInput => false;

        public override string RecommendationGroup => "Calculate from a list";

        protected override void ConfigureAction(AggregateAction action)
        {
            // The base configuration runs first, so the assignments below are the values left on
            // the action.
            base.ConfigureAction(action);

            action.InputVariableName = variableName;

            // Converts the MARS model's function type into the modeler's enum, which the attribute
            // check and the name suggestion below both take.
            var aggregateFunction = listAction.AggregateFunction.GetAggregateFunctionEnum();
            action.AggregateFunction = aggregateFunction;

            var shouldHaveAttributeDefined = AggregateActionExtensions.ShouldHaveAnAttributeDefined(aggregateFunction);
            // Both conditions must hold. For example, Count with an identifier supplied leaves
            // AttributeId unset, and Sum without one leaves it unset too.
            if (attributeIdentifier != null && shouldHaveAttributeDefined)
            {
                action.AttributeId = attributeIdentifier;
            }

            // The suggestion is built from the function and the attribute, and the attribute may
            // be null here.
            var suggestedVariableName = AggregateActionExtensions.SuggestVariableName(aggregateFunction, attributeIdentifier);
            // Reads the action's container to find its microflow, so the action must already be
            // placed before configuration runs; the generator turns the suggestion into the name
            // actually assigned.
            action.VariableName = nameGenerator.GenerateVariableName(action.Container.GetMicroflow(), suggestedVariableName);
        }
    }
}
