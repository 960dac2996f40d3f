/*
 * Shared checks for the recommendation creators on variables in scope: whether a variable is a
 * changeable object whose entity can be written (and, in one variant, is persistable), filtering
 * of list variables, and whether another variable's entity is compatible with a list's. Entity
 * lookups that fail yield false rather than an exception.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations.RecommendationCreators
{
    internal static class RecommendationCreatorUtil
    {
        /// <summary>
        /// All of these must hold: the variable allows changes, its entity resolves, write
        /// capability succeeds, and the entity is persistable. A variable that cannot be changed is
        /// rejected before any entity lookup.
        /// </summary>
        public static bool IsWritableAndPersistableObject(IVariable variable, IMicroflowObject origin)
        {
            if (!variable.AllowChanges)
            {
                return false;
            }

            var variableEntity = ResolveToEntity(variable, origin);

            // can't happen, but will not crash
            if (variableEntity.HasValue)
            {
                return variableEntity.Value.Capabilities.CanWrite.Successful && variableEntity.Value.Persistable;
            }
            return false;
        }
        
        public static bool IsWritableObject(IVariable variable, IMicroflowObject origin)
        {
            if (!variable.AllowChanges)
            {
                return false;
            }

            var variableEntity = ResolveToEntity(variable, origin);

            // can't happen, but will not crash
            if (variableEntity.HasValue)
            {
                return variableEntity.Value.Capabilities.CanWrite.Successful;
            }
            return false;
        }

        private static Option<IEntity> ResolveToEntity(IVariable variable, IMicroflowObject origin)
        {
            // A null lookup result is turned into Option.None, so callers branch on HasValue
            // instead of checking for null.
            var entity = variable.DataType.EntityId.Resolve(origin);

            if (entity == null)
            {
                return Option.None;
            }

            return Option.Some(entity);
        }

        /// <summary>
        /// Unlike GetAllLists, this also drops lists whose variable does not allow changes.
        /// </summary>
        public static IReadOnlyList<IVariable> GetWritableLists(IReadOnlyList<IVariable> scopeVariables)
        {
            return scopeVariables
                .Where(v => v.DataType.IsList && v.AllowChanges)
                .ToList();
        }

        public static IReadOnlyList<IVariable> GetAllLists(IReadOnlyList<IVariable> scopeVariables)
        {
            return scopeVariables
                .Where(v => v.DataType.IsList)
                .ToList();
        }

        public static bool HasMatchingListOrObject(IVariable writableList, IReadOnlyList<IVariable> scopeVariables, IMicroflowObject origin)
        {
            // The Equals check keeps the list from matching itself. Compatibility is judged only
            // by entity, so a single object of the same entity counts just as a second list does.
            var match = scopeVariables
                .FirstOrDefault(v => !v.Equals(writableList) && v.DataType.IsObjectOrList && CanVariableBeUsedAs(v.DataType.EntityId, writableList.DataType.EntityId, origin.GetProject()));

            return match != null;
        }

        private static bool CanVariableBeUsedAs(EntityIdentifier variableEntityId, EntityIdentifier listEntityId, IProject project)
        {
            // Equal identifiers succeed without resolving anything. Otherwise both entities must
            // resolve, and the variable's entity must be a specialization of the list's entity, so
            // a more general entity does not match a more specific list.
            if (variableEntityId == listEntityId)
            {
                return true;
            }

            var variableEntity = project.Resolve(variableEntityId);
            var listEntity = project.Resolve(listEntityId);

            return variableEntity != null && listEntity != null && variableEntity.IsSpecializationOf(listEntity);
        }

    }
}
