/*
 * Offers one change-object suggestion for each scope variable that allows changes and holds an
 * object whose entity resolves and reports write capability. The query is lazy, so the checks run
 * as the caller enumerates.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    [Service]
    public class ChangeObjectActionRecommendationCreator : ComplexActionRecommendationCreatorBase<ChangeObjectActionModel>
    {
        protected override IEnumerable<MicroflowRecommendation> CreateInternal(ChangeObjectActionModel recommendedAction,
            IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            return scopeVariables
                .Where(v => v.AllowChanges && IsWriteAccessAllowed(v.DataType, origin))
                .Select(variable => new ChangeObjectActionRecommendation(recommendedAction, variable.Name));
        }

        private bool IsWriteAccessAllowed(DataType dataType, IMicroflowObject origin)
        {
            // Any type whose IsObject is false is rejected before its entity is resolved.
            if (!dataType.IsObject)
            {
                return false;
            }

            IEntity entity = dataType.EntityId.Resolve<IEntity>(origin);
            // An entity that fails to resolve gives null, and the null-conditional together with
            // == true turns that into false instead of throwing.
            return entity?.Capabilities.CanWrite.Successful == true;
        }
    }
}
