/*
 * Suggests a change-variable action, identified only by the variable name, for each scope variable
 * that ChangeVariableAction.CanChangeVariable accepts in the origin's microflow.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class ChangeVariableActionRecommendationCreator : ComplexActionRecommendationCreatorBase<ChangeVariableActionModel>
    {
        protected override IEnumerable<MicroflowRecommendation> CreateInternal(
            ChangeVariableActionModel recommendedAction,
            IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // Resolved once, outside the filter, and shared by every check.
            MicroflowBase microflow = origin.GetMicroflow();
            // ToList runs the filter right away; the Select over its result stays lazy.
            return scopeVariables.Where(v => ChangeVariableAction.CanChangeVariable(microflow, v)).ToList()
                .Select(variable => new ChangeVariableActionRecommendation(variable.Name));
        }
    }
}
