/*
 * Works out which sets of user roles can reach a document element. It collects the role lists of
 * every conditionally visible container that context.FindAllContaining returns for the element and
 * takes their cartesian product, giving one candidate set per combination of one role from each
 * list. It then drops every set that is a superset of a smaller kept set. With no conditional
 * visibility at all, each project role is allowed on its own.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Export.Util
{
    public static class UserRoleSetsUtil
    {
        /// <summary>
        /// Every combination that takes one item of each sequence, in the order of the sequences.
        /// </summary>
        private static IEnumerable<IEnumerable<T>> CartesianProduct<T>(this IEnumerable<IEnumerable<T>> sequences)
        {
            // The seed is a single empty combination, so an empty input gives one empty
            // combination, and any empty role list gives no combinations at all.
            IEnumerable<IEnumerable<T>> combinations = new[] { Enumerable.Empty<T>() };
            return sequences.Aggregate(combinations, (partial, sequence) => partial.SelectMany(_ => sequence, (prefix, item) => prefix.Concat(new[] { item })));
        }

        /// <summary>
        /// Example: containers with role lists {A, B} and {A} give combinations {A} (A plus A,
        /// collapsed by ToHashSet) and {A, B}; {A} is a subset of {A, B}, so only [[A]] is
        /// returned.
        /// </summary>
        public static List<List<UserRoleIdentifier>> CalculateAllowedUserRoleSets(this IDocumentObject element, IExportContext context)
        {
            var conditionallyVisibleWidgetsRoleSets = context
                .FindAllContaining<IConditionallyVisible>(element)
                .SelectNotNull(w => ConditionallyVisibleUtil.GetConditionalVisibilityRoles(w))
                .ToList();

            // No conditionally visible container restricts the element, so every project role
            // counts as sufficient by itself.
            if (!conditionallyVisibleWidgetsRoleSets.Any())
            {
                return AllUserRolesAllowed(element);
            }

            // calculate cartesian product to get all possible combination of roles that can access element.
            var calculatedUserRoleSets = conditionallyVisibleWidgetsRoleSets.CartesianProduct()
                .Select(roleSet => roleSet.ToHashSet())
                .ToHashSet()
                .OrderBy(set => set.Count).ToList();

            // Sets are sorted by size, so a superset always comes after its subsets; each set
            // found after a smaller kept set that it contains is marked here.
            var removedSets = new HashSet<HashSet<UserRoleIdentifier>>();
            // The last set has nothing after it to compare with, so the loop stops one short.
            for (int i = 0; i < calculatedUserRoleSets.Count - 1; i++)
            {
                var currentSet = calculatedUserRoleSets[i];
                // A set that is already removed is skipped, because its own supersets are also
                // supersets of the set that removed it and are marked anyway.
                if (removedSets.Contains(currentSet))
                    continue;

                calculatedUserRoleSets.Skip(i + 1).Where(set => currentSet.IsSubsetOf(set)).ForEach(set => removedSets.Add(set));
            }

            return calculatedUserRoleSets.Except(removedSets).Select(roles => roles.ToList()).ToList();
        }

        public static List<List<UserRoleIdentifier>> AllUserRolesAllowed(IDocumentObject element)
        {
            // Each project role becomes its own one-element list, in the order the project's
            // security settings list them.
            return element.GetProject().Security.UserRoles.Select(role => new List<UserRoleIdentifier> { role.Identifier }).ToList();
        }
    }
}
