/*
 * Recommends calls to other microflows in the origin's module. A microflow qualifies when its
 * return type intersects the recommended one and all of its parameters can be filled from scope
 * variables. Each qualifying microflow becomes a recommendation carrying the injected name
 * generator and parameter-mapping updater.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MarsService;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class MicroflowCallActionRecommendationCreator : ComplexActionRecommendationCreatorBase<MicroflowCallActionModel>
    {
        private readonly IMicroflowVariableNameGenerator variableNameGenerator;
        private readonly IFlowCallActionParameterMappingUpdater parameterMappingUpdater;

        public MicroflowCallActionRecommendationCreator(
            IMicroflowVariableNameGenerator variableNameGenerator,
            IFlowCallActionParameterMappingUpdater parameterMappingUpdater)
        {
            this.variableNameGenerator = variableNameGenerator;
            this.parameterMappingUpdater = parameterMappingUpdater;
        }

        protected override IEnumerable<MicroflowRecommendation> CreateInternal(MicroflowCallActionModel recommendedAction, 
            IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // The sequence is lazy, so module documents are read only when the caller enumerates
            // it. Comparing identifiers keeps the origin's own microflow out of the results.
            return origin.GetModule().GetDocuments(true, false)
                .OfType<Microflow>()
                .Where(m => origin.GetMicroflow().Identifier != m.Identifier
                    && m.ReturnType.TypesIntersect(recommendedAction.ReturnType, origin.GetProject())
                    && this.CanBeParametrized(m, scopeVariables))
                .Select(m => new MicroflowCallActionRecommendation(m, this.variableNameGenerator, this.parameterMappingUpdater));
        }

        private bool CanBeParametrized(IMicroflow microflow, IReadOnlyList<IVariable> scopeVariables)
        {
            var remainingParameters = new List<IMicroflowParameter>(microflow.GetParameters());

            // Greedy matching: each variable, in scope order, takes the first remaining parameter
            // it fits, so no parameter or variable is used twice. Example: parameters (X, Y) and
            // variables [x] leave Y unfilled, so the microflow is rejected.
            scopeVariables.ForEach(v =>
            {
                var matchingParam = remainingParameters
                    .FirstOrDefault(p => this.IsParameterResolvedWith(p, v));

                if (matchingParam != null)
                {
                    remainingParameters.Remove(matchingParam);
                }
            });

            // Unused extra variables do not matter, and a microflow with no parameters always
            // passes.
            return !remainingParameters.Any();
        }

        private bool IsParameterResolvedWith(IMicroflowParameter parameter, IVariable variable)
        {
            // Exact type equality is tried before CanBeUsedAs.
            return variable.DataType == parameter.Type || variable.DataType.CanBeUsedAs(parameter, parameter.Type);
        }
    }
}
