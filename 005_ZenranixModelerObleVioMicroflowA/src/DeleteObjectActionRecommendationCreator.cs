/*
 * Lazily suggests a delete action for each scope variable that is not one of the microflow's
 * predefined variables and whose data type DeleteAction.IsDataTypeValid accepts.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class DeleteObjectActionRecommendationCreator : ComplexActionRecommendationCreatorBase<DeleteObjectActionModel>
    {
        protected override IEnumerable<MicroflowRecommendation> CreateInternal(DeleteObjectActionModel recommendedAction,
            IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            IEnumerable<IVariable> objectsOrList =
                scopeVariables
                    .Except(origin.GetMicroflow().PredefinedVariables)
                    .Where(var => DeleteAction.IsDataTypeValid(var.DataType));
            foreach (IVariable variable in objectsOrList)
            {
                yield return new DeleteActionRecommendation(variable.Name);
            }
        }
    }
}
