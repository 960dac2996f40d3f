/*
 * Offers one looped-activity recommendation for each list-typed variable in scope, all bound to
 * the microflow that holds the origin and sharing the injected variable name generator.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Utility.Service]
    public class LoopedActivityRecommendationCreator : ComplexActionRecommendationCreatorBase<LoopedActivityModel>
    {
        private readonly IMicroflowVariableNameGenerator variableNameGenerator;
        
        public LoopedActivityRecommendationCreator(IMicroflowVariableNameGenerator variableNameGenerator)
        {
            this.variableNameGenerator = variableNameGenerator;
        }

        protected override IEnumerable<MicroflowRecommendation> CreateInternal(LoopedActivityModel recommendedAction, 
            IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            var microflow = origin.GetMicroflow();

            // The query is not materialized, so it is re-evaluated, and new recommendation objects
            // are built, each time the caller enumerates it. An empty scope yields nothing.
            return scopeVariables
                .Where(v => v.DataType.IsList)
                .Select(variable => new LoopedActivityRecommendation(variable, microflow, variableNameGenerator));
        }
    }
}
