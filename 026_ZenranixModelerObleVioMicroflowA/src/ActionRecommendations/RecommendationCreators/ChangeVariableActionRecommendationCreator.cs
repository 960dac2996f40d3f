/*
 * Suggests changing each scope variable that the microflow allows to be changed, producing one
 * recommendation per variable name.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class ChangeVariableActionRecommendationCreator : ComplexActionRecommendationCreatorBase<ChangeVariableActionModel>
    {
        protected override IEnumerable<MicroflowRecommendation> CreateInternal(ChangeVariableActionModel recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // The microflow is looked up once and reused for every variable check.
            var microflow = origin.GetMicroflow();
            // ToList runs all CanChangeVariable checks when this method is called. The Select that
            // builds the recommendations stays deferred until enumeration.
            return scopeVariables
                .Where(v => ChangeVariableAction.CanChangeVariable(microflow, v))
                .ToList()
                .Select(variable => new ChangeVariableActionRecommendation(variable.Name));
        }
    }
}
