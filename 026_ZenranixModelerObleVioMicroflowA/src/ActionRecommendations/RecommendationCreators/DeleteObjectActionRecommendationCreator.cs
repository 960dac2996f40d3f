/*
 * Suggests deleting each scope variable whose data type the delete action accepts and that the
 * helper reports as writable from the origin. The microflow's predefined variables are removed
 * first with Except, so they are never offered. Except also drops duplicate entries from the
 * remaining sequence.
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
    public class DeleteObjectActionRecommendationCreator : ComplexActionRecommendationCreatorBase<DeleteObjectActionModel>
    {
        protected override IEnumerable<MicroflowRecommendation> CreateInternal(DeleteObjectActionModel recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            return
                scopeVariables
                .Except(origin.GetMicroflow().PredefinedVariables)
                .Where(v => DeleteAction.IsDataTypeValid(v.DataType) && RecommendationCreatorUtil.IsWritableObject(v, origin))
                .Select(v => new DeleteActionRecommendation(v.Name));
        }
    }
}
