/*
 * Offers a commit recommendation for each object or list variable in scope whose entity is
 * persistable. The entity is resolved in the context of the origin. Results are yielded lazily.
 */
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
    public class CommitObjectActionRecommendationCreator : ComplexActionRecommendationCreatorBase<CommitObjectActionModel>
    {
        protected override IEnumerable<MicroflowRecommendation> CreateInternal(CommitObjectActionModel recommendedAction, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            var objectOrListVariables = scopeVariables.Where(v => v.DataType.IsObjectOrList).ToList();
            foreach (var objectOrListVariable in objectOrListVariables)
            {
                var entity = objectOrListVariable.DataType.EntityId.Resolve<Zenranix.Modeler.DomainModels.IEntity>(origin);
                // A variable whose entity does not resolve (null) is skipped, as is one whose
                // entity is not persistable.
                if (entity != null && entity.Persistable)
                    yield return new CommitObjectActionRecommendation(recommendedAction, objectOrListVariable.Name);
            }
        }
    }
}
