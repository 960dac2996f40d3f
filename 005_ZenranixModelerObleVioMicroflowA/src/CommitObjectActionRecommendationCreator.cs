/*
 * Lazily offers a commit suggestion for each object or list variable in scope whose entity
 * resolves and is persistable.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class CommitObjectActionRecommendationCreator : ComplexActionRecommendationCreatorBase<CommitObjectActionModel>
    {
        protected override IEnumerable<MicroflowRecommendation> CreateInternal(CommitObjectActionModel recommendedAction,
            IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // The filter runs once, on first enumeration, and its result is kept in a list.
            List<IVariable> objectsOrList = scopeVariables.Where(v => v.DataType.IsObjectOrList).ToList();
            foreach (IVariable variable in objectsOrList)
            {
                IEntity entity = variable.DataType.EntityId.Resolve<IEntity>(origin);
                // A variable whose entity can't be resolved, or whose entity is not persistable,
                // is skipped without raising an error.
                if (entity != null && entity.Persistable)
                {
                    yield return new CommitObjectActionRecommendation(recommendedAction, variable.Name);
                }
            }
        }
    }
}
