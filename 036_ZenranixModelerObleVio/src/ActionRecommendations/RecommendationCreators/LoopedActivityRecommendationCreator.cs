/*
 * Offers one looped-activity recommendation per list variable in scope. Each one is built with the
 * microflow that contains the origin and with the injected name generator.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MarsService;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
{
    [Service]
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
            // Fetched once before the query, so every recommendation shares the same microflow.
            // The recommended action model is never read.
            var microflow = origin.GetMicroflow();

            // The query is deferred, so recommendations are built when the caller enumerates it,
            // and built again on each enumeration.
            return
                from v in scopeVariables
                where v.DataType.IsList
                select new LoopedActivityRecommendation(v, microflow, this.variableNameGenerator);
        }
    }
}
