/*
 * Offers a commit recommendation for each object or list variable in scope that the helper reports
 * as both writable and persistable from the origin. Lists qualify as well as single objects, and
 * the result is evaluated lazily.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class CommitObjectActionRecommendationCreator : ComplexActionRecommendationCreatorBase<CommitObjectActionModel>
    {
        protected override IEnumerable<MicroflowRecommendation> CreateInternal(CommitObjectActionModel recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            return scopeVariables
                .Where(v => v.DataType.IsObjectOrList && RecommendationCreatorUtil.IsWritableAndPersistableObject(v, origin))
                .Select(v => new CommitObjectActionRecommendation(recommendedAction, v.Name));
        }
    }
}
