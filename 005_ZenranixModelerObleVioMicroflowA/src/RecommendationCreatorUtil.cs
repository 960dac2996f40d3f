/*
 * Provides shared filters over scope variables for the recommendation creators. They select lists,
 * optionally only those that allow changes, and check whether a list has a partner variable of a
 * compatible entity.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    internal static class RecommendationCreatorUtil
    {
        public static IReadOnlyList<IVariable> GetWritableLists(IReadOnlyList<IVariable> scopeVariables)
        {
            return scopeVariables.Where(v =>
                v.DataType.IsList && v.AllowChanges
            ).ToList();
        }
    
        public static IReadOnlyList<IVariable> GetAllLists(IReadOnlyList<IVariable> scopeVariables)
        {
            return scopeVariables.Where(v => v.DataType.IsList).ToList();
        }
    
        public static bool HasMatchingListOrObject(IVariable writableList, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // The partner must be a different variable by Equals and must be an object or list
            // whose entity equals the list's entity or specializes it. GetProject is called once
            // for each candidate checked.
            var otherSourceList = scopeVariables.FirstOrDefault(v =>
                !Equals(v, writableList) && v.DataType.IsObjectOrList && CanVariableBeUsedAs(v.DataType.EntityId,
                    writableList.DataType.EntityId,
                    origin.GetProject()));
            return otherSourceList != null;
        }
        
        private static bool CanVariableBeUsedAs(EntityIdentifier variableEntityId, EntityIdentifier listEntityId, IProject project)
        {
            // Equal identifiers return early without resolving anything; otherwise, an entity that
            // cannot be resolved makes the result false.
            if (variableEntityId == listEntityId)
            {
                return true;
            }
            // specialization
            var variableEntity = project.Resolve(variableEntityId);
            var listEntity = project.Resolve(listEntityId);
            return variableEntity != null && listEntity != null && variableEntity.IsSpecializationOf(listEntity);
        }
    }
}
