/*
 * Offers one change-object recommendation, identified only by name, for each scope variable that
 * holds a single object and allows changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Console = Zenranix.Modeler.Utility.Console;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.ObleVio.MarsService.Model;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class ChangeObjectActionRecommendationCreator : ComplexActionRecommendationCreatorBase<ChangeObjectActionModel>
    {
        protected override IEnumerable<MicroflowRecommendation> CreateInternal(ChangeObjectActionModel recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // ToList runs the filter immediately, but the Select that builds recommendations stays
            // deferred until the result is enumerated.
            return scopeVariables.Where(v => v.DataType.IsObject && v.AllowChanges)
                         .ToList()
                         .Select(variable => new ChangeObjectActionRecommendation(recommendedAction, variable.Name))
                ;
        }

    }
}
