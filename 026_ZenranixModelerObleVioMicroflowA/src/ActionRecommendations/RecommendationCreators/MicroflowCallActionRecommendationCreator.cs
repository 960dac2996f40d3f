/*
 * Recommends calls to other microflows in the origin's module. A microflow qualifies when it is
 * not the one holding the origin, its return type intersects the recommended return type within
 * the project, and the variables in scope can supply every one of its parameters. Each candidate
 * becomes a recommendation that shares the injected name generator and parameter mapping updater.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Utility.Service]
    public class MicroflowCallActionRecommendationCreator : ComplexActionRecommendationCreatorBase<MicroflowCallActionModel>
    {
        private readonly IMicroflowVariableNameGenerator variableNameGenerator;
        private readonly IFlowCallActionParameterMappingUpdater parameterMappingUpdater;
        
        public MicroflowCallActionRecommendationCreator(IMicroflowVariableNameGenerator variableNameGenerator, IFlowCallActionParameterMappingUpdater parameterMappingUpdater)
        {
            this.variableNameGenerator = variableNameGenerator;
            this.parameterMappingUpdater = parameterMappingUpdater;
        }

        protected override IEnumerable<MicroflowRecommendation> CreateInternal(
            MicroflowCallActionModel recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // The identifier comparison keeps a microflow from being recommended to call itself.
            return origin.GetModule().GetDocuments(true, false)
                .OfType<Microflow>()
                .Where(m => origin.GetMicroflow().Identifier != m.Identifier
                            && m.ReturnType.TypesIntersect(recommendedAction.ReturnType, origin.GetProject())
                            && CanBeParametrized(m, scopeVariables))
                .Select(m => new MicroflowCallActionRecommendation(m, variableNameGenerator, parameterMappingUpdater));
        }

        private bool CanBeParametrized(IMicroflow microflow, IReadOnlyList<IVariable> scopeVariables)
        {
            // Greedy matching: each scope variable consumes at most one parameter, the first it
            // resolves, in scope order, and the microflow qualifies only if no parameter is left.
            // A microflow without parameters always qualifies. For example, two Integer parameters
            // and one Integer variable leave one parameter unmatched, so the microflow is
            // rejected.
            var remainingParameters = new List<IMicroflowParameter>(microflow.GetParameters());
            scopeVariables.ForEach(v =>
            {
                var match = remainingParameters.FirstOrDefault(p => IsParameterResolvedWith(p, v));
                if (match != null)
                {
                    remainingParameters.Remove(match);
                }
            });
            
            return !remainingParameters.Any();
        }

        private bool IsParameterResolvedWith(IMicroflowParameter parameter, IVariable variable)
        {
            // An identical data type short-circuits before the broader CanBeUsedAs check.
            return variable.DataType == parameter.Type 
                   || variable.DataType.CanBeUsedAs(parameter, parameter.Type);
        }
    }
}
