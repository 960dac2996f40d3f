/*
 * Offers one looped-activity recommendation per list variable in scope, in scope order. Each is
 * built with the origin's microflow and the injected variable-name generator. A scope with no list
 * variables gives an empty sequence.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.Mappings;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class LoopedActivityRecommendationCreator : ComplexActionRecommendationCreatorBase<LoopedActivityModel>
    {
        private readonly IMicroflowVariableNameGenerator variableNameGenerator;

        public LoopedActivityRecommendationCreator(IMicroflowVariableNameGenerator variableNameGenerator)
        {
            this.variableNameGenerator = variableNameGenerator;
        }

        protected override IEnumerable<MicroflowRecommendation> CreateInternal(LoopedActivityModel recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            MicroflowBase microflow = origin.GetMicroflow();
            // The microflow is fetched immediately, but the Select is deferred, so recommendations
            // are built only as the result is enumerated.
            return scopeVariables
                .Where(v => v.DataType.IsList)
                .Select(variable => new LoopedActivityRecommendation(variable, microflow, variableNameGenerator));
        }
    }
}
