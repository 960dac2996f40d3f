/*
 * Helpers shared by the recommendation creators. They pick list variables from scope and test
 * whether some other variable's entity fits a list's entity.
 */
using Zenranix.Modeler.Microflows;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations.RecommendationCreators
{
    internal static class RecommendationCreatorUtil
    {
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
            // Any other object or list variable can qualify. The list itself is excluded by
            // Equals, so a list never matches itself.
            return scopeVariables.FirstOrDefault(IsMatchingListOrObject) != null;

            bool IsMatchingListOrObject(IVariable v)
            {
                return !Equals(v, writableList) &&
                    v.DataType.IsObjectOrList &&
                    CanVariableBeUsedAs(v.DataType.EntityId, writableList.DataType.EntityId, origin.GetProject());
            }
        }

        private static bool CanVariableBeUsedAs(EntityIdentifier variableEntityId, EntityIdentifier listEntityId, IProject project)
        {
            // Identical identifiers succeed without resolving any entity in the project.
            if (variableEntityId == listEntityId)
            {
                return true;
            }

            var variableEntity = project.Resolve(variableEntityId);
            var listEntity = project.Resolve(listEntityId);

            // An identifier that resolves to no entity fails the test. Otherwise a variable whose
            // entity is a specialization of the list's entity is accepted, but the reverse is not.
            return variableEntity != null && listEntity != null && variableEntity.IsSpecializationOf(listEntity);
        }
    }
}
