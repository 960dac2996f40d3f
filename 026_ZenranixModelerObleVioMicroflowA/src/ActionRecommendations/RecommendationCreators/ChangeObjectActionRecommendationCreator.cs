/*
 * Offers one change-object recommendation per object variable in scope that the helper reports as
 * writable from the origin, each carrying the variable's name. The query is lazy, so the filtering
 * runs only when the caller enumerates the result.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class ChangeObjectActionRecommendationCreator : ComplexActionRecommendationCreatorBase<ChangeObjectActionModel>
    {
        protected override IEnumerable<MicroflowRecommendation> CreateInternal(ChangeObjectActionModel recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            return scopeVariables
                .Where(v => v.DataType.IsObject && RecommendationCreatorUtil.IsWritableObject(v, origin))
                .Select(v => new ChangeObjectActionRecommendation(recommendedAction, v.Name));
        }
    }
}
