/*
 * Builds a recommendation that adds an aggregate action (count, sum, average, maximum or minimum)
 * over a list variable. The constructor captures the list model, the input variable's name, an
 * optional attribute identifier and a name generator. Description turns the model's aggregate
 * function into user-facing text. ConfigureAction copies these values onto a newly created
 * AggregateAction and names its output variable through the generator, which is given the
 * enclosing microflow.
 */
using System.ComponentModel;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MarsService;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class AggregateActionRecommendation : MicroflowActionRecommendation<AggregateAction>
    {
        private readonly AggregateListActionModel listAction;
        private readonly IMicroflowVariableNameGenerator nameGenerator;
        /// <summary>
        /// Only the name string is kept, so renaming the variable object afterwards does not change
        /// this recommendation.
        /// </summary>
        private readonly string variableName;
        /// <summary>
        /// Null by default. Count's description does not read it, but the other four descriptions
        /// read its Name, so they need an identifier to be supplied.
        /// </summary>
        private readonly AttributeIdentifier attributeIdentifier;

        public AggregateActionRecommendation(AggregateListActionModel listAction, IVariable variable, IMicroflowVariableNameGenerator nameGenerator, AttributeIdentifier attributeIdentifier = null)
        {
            this.listAction = listAction;
            this.nameGenerator = nameGenerator;
            this.variableName = variable.Name;
            this.attributeIdentifier = attributeIdentifier;
        }

        public override string Description
        {
            get
            {
                switch (listAction.AggregateFunction)
                {
                    case AggregateFunctionType.Count:
                        return $"Count the number of objects in \"{variableName}\"";
                    case AggregateFunctionType.Average:
                        return $"Calculate the average \"{attributeIdentifier.Name}\" of all \"{variableName}\"";
                    case AggregateFunctionType.Sum:
                        return $"Calculate the sum of the \"{attributeIdentifier.Name}\" of all \"{variableName}\"";
                    case AggregateFunctionType.Maximum:
                        return $"Calculate the maximum \"{attributeIdentifier.Name}\" of all \"{variableName}\"";
                    case AggregateFunctionType.Minimum:
                        return $"Calculate the minimum \"{attributeIdentifier.Name}\" of all \"{variableName}\"";
                    default:
                        // A function value outside the five handled cases has no description and
                        // throws here.
                        throw new InvalidEnumArgumentException(nameof(listAction.AggregateFunction));
                }
            }
        }

        protected override bool NeedsUserInput => false;
        public override string RecommendationGroup => "Calculate from a list";

        protected override void ConfigureAction(AggregateAction action)
        {
            // Base configuration runs first, so any property it also assigns ends up with the
            // value set below.
            base.ConfigureAction(action);

            action.InputVariableName = variableName;

            var aggregateFunction = listAction.GetAggregateFunctionEnum();
            action.AggregateFunction = aggregateFunction;

            // The attribute is written only when one was supplied and the chosen function reports
            // that it should have an attribute defined.
            if (attributeIdentifier != null && aggregateFunction.ShouldHaveAnAttributeDefined())
            {
                action.AttributeId = attributeIdentifier;
            }

            // The suggestion is built from the function and the attribute, which may be null. It
            // is only a starting point, because the generator below gets the whole microflow to
            // pick the final name.
            var suggestedName = aggregateFunction.SuggestVariableName(attributeIdentifier);

            // The action must already sit in a MicroflowObject container when this runs, otherwise
            // the explicit cast throws InvalidCastException.
            var microflowObject = (MicroflowObject) action.Container;

            action.VariableName =
                this.nameGenerator.GenerateVariableName(microflowObject.GetMicroflow(), suggestedName);
        }
    }
}
