/*
 * Turns an aggregate-list suggestion into concrete recommendations built from the list variables
 * in scope. For a count it yields one recommendation per list. For the other aggregate functions
 * it yields one per pair of list and valid attribute. The injected variable name generator is
 * passed into every recommendation it creates.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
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
            // Only list-typed scope variables can be aggregated. Because the method is an
            // iterator, this filter first runs when the caller starts enumerating.
            var lists = scopeVariables.Where(v => v.DataType.IsList).ToList();
            if (recommendedAction.AggregateFunction == AggregateFunctionType.Count)
            {
                //This function works on all attributes, just generate one recommendation for each list.
                foreach (var list in lists)
                {
                    // A count needs no attribute, so null is passed in its place.
                    yield return new AggregateActionRecommendation(recommendedAction, list, microflowVariableNameGenerator, null);
                }
            }
            else
            {
                foreach (var variable in lists)
                {
                    // A list whose entity has no valid attributes yields nothing. For example,
                    // with two lists, where one has three valid attributes and the other has none,
                    // three recommendations result.
                    var attributes = AggregateActionExtensions.GetAttributesValidForAggregateAction(origin, variable);
                    foreach (var attribute in attributes)
                    {
                        yield return new AggregateActionRecommendation(recommendedAction, variable, microflowVariableNameGenerator, attribute);
                    }
                }
            }
        }
    }
}
