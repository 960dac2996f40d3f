/*
 * For an aggregate-list model, offers recommendations over the list variables in scope. Count
 * needs no attribute, so it gives one recommendation per list. Every other aggregate function
 * gives one recommendation per pair of list and attribute that AggregateActionExtensions accepts
 * for that list at the origin. The method is an iterator, so nothing is computed until the result
 * is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Console = Zenranix.Modeler.Utility.Console;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.ObleVio.MarsService.Model;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class AggregateActionRecommendationCreator : ComplexActionRecommendationCreatorBase<AggregateListActionModel>
    {
        private readonly IMicroflowVariableNameGenerator microflowVariableNameGenerator;

        public AggregateActionRecommendationCreator(IMicroflowVariableNameGenerator microflowVariableNameGenerator)
        {
            this.microflowVariableNameGenerator = microflowVariableNameGenerator;
        }

        protected override IEnumerable<MicroflowRecommendation> CreateInternal(AggregateListActionModel recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // Only list-typed variables can be aggregated; the filter is materialised once before
            // either branch runs.
            var validListVariables = scopeVariables.Where(v => v.DataType.IsList).ToList();

            // Count works on the list alone, so two lists in scope give exactly two
            // recommendations.
            if (recommendedAction.AggregateFunction == AggregateFunctionType.Count)
            {
                foreach (var listVariable in validListVariables)
                {
                    yield return new AggregateActionRecommendation(recommendedAction, listVariable, microflowVariableNameGenerator);
                }
            }
            else
            {
                foreach (var variable in validListVariables)
                {
                    // A list with three valid attributes yields three recommendations, and a list
                    // with none yields nothing.
                    var validAttributes = AggregateActionExtensions.GetAttributesValidForAggregateAction(origin, variable);
                    foreach (var validAttribute in validAttributes)
                    {
                        yield return new AggregateActionRecommendation(recommendedAction, variable, microflowVariableNameGenerator, validAttribute);
                    }
                }
            }
        }
    }
}
