/*
 * Builds aggregate-action suggestions from the list variables in scope. A count needs only a list,
 * so each list gives one suggestion. Any other function gives one suggestion per list and per
 * attribute that the origin accepts for aggregating that list. Results are produced lazily, so
 * nothing is computed until the caller enumerates them.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class AggregateActionRecommendationCreator : ComplexActionRecommendationCreatorBase<AggregateListActionModel>
    {
        /// <summary>
        /// Passed to every suggestion so each one can name its result variable.
        /// </summary>
        private readonly IMicroflowVariableNameGenerator microflowVariableNameGenerator;

        public AggregateActionRecommendationCreator(IMicroflowVariableNameGenerator microflowVariableNameGenerator)
        {
            this.microflowVariableNameGenerator = microflowVariableNameGenerator;
        }

        protected override IEnumerable<MicroflowRecommendation> CreateInternal(
            AggregateListActionModel recommendedAction,
            IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // Only list-typed variables can be aggregated; this filter runs on first enumeration.
            var lists = scopeVariables.Where(v => v.DataType.IsList).ToList();
            if (recommendedAction.AggregateFunction == AggregateFunctionType.Count)
            {
                foreach (var list in lists)
                {
                    yield return new AggregateActionRecommendation(recommendedAction, list, microflowVariableNameGenerator);
                }
            }
            else
            {
                // Example: lists A and B, with two valid attributes for A and none for B, give two
                // suggestions, both for A.
                foreach (var variable in lists)
                {
                    var attributesWithCorrectType = origin.GetAttributesValidForAggregateAction(variable);
                    foreach (var attributes in attributesWithCorrectType)
                    {
                        yield return new AggregateActionRecommendation(recommendedAction, variable,
                            microflowVariableNameGenerator, attributes);
                    }
                }
            }
        }
    }
}
