/*
 * Offers one delete recommendation per scope variable that is not a predefined variable of the
 * origin's microflow and whose data type DeleteAction.IsDataTypeValid accepts.
 */
using System.Collections.Generic;
using System.Linq;
using Console = Zenranix.Modeler.Utility.Console;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class DeleteObjectActionRecommendationCreator : ComplexActionRecommendationCreatorBase<DeleteObjectActionModel>
    {
        protected override IEnumerable<MicroflowRecommendation> CreateInternal(DeleteObjectActionModel recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // Enumerable.Except is set-based, so duplicate scope variables collapse into one
            // recommendation.
            var atOtherVariables = scopeVariables.Except(origin.GetMicroflow().PredefinedVariables).ToList();

            var validVariables = atOtherVariables.Where(var => DeleteAction.IsDataTypeValid(var.DataType));

            foreach (var variable in validVariables)
            {
                yield return new DeleteActionRecommendation(variable.Name);
            }
        }
    }
}
