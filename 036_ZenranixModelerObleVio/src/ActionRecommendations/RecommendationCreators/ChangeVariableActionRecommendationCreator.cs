/*
 * Offers one change-variable recommendation, identified by name only, for each scope variable that
 * ChangeVariableAction.CanChangeVariable accepts within the origin's microflow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Console = Zenranix.Modeler.Utility.Console;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class ChangeVariableActionRecommendationCreator : ComplexActionRecommendationCreatorBase<ChangeVariableActionModel>
    {
        protected override IEnumerable<MicroflowRecommendation> CreateInternal(ChangeVariableActionModel recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // The microflow is resolved once and reused for every variable check.
            var microflow = origin.GetMicroflow();

            var changableVariables = scopeVariables.Where(v => ChangeVariableAction.CanChangeVariable(microflow, v)).ToList();

            return changableVariables.Select(variable => new ChangeVariableActionRecommendation(variable.Name));
        }
    }
}
