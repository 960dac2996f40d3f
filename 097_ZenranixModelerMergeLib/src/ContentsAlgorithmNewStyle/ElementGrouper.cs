/*
 * Splits a sequence into groups joined by a dependency predicate. Elements are taken in order. A
 * new element joins the single group it depends on, starts a new group if it depends on none, and
 * fuses every group it touches into one if it depends on several. Dependency is therefore
 * transitive in the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public static class ElementGrouper
    {
        #region Public methods

        public static IEnumerable<IReadOnlyList<T>> GroupByDependency<T>(this IEnumerable<T> elements,
            Func<T, T, bool> dependent)
        {
            var groups = new List<List<T>>();
            foreach (var element in elements)
            {
                // Each existing group is tested against the new element, so the cost grows with
                // the number of groups times their sizes.
                var dependentGroups = groups.Where(group => BelongsToGroup(element, group, dependent)).ToList();
                switch (dependentGroups.Count)
                {
                    case 0:
                        groups.Add(new List<T>() { element });
                        break;
                    case 1:
                        dependentGroups[0].Add(element);
                        break;
                    // Example: A and B are unrelated, so they form separate groups. C depends on
                    // both, so the two groups are removed and re-added at the end as [A, B, C].
                    default:
                        groups.RemoveMany(dependentGroups);
                        groups.Add(dependentGroups.SelectMany(g => g).Append(element).ToList());
                        break;
                }
            }
            return groups;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The predicate is always called with the earlier group member first and the candidate
        /// second.
        /// </summary>
        private static bool BelongsToGroup<T>(T candidate, IEnumerable<T> group, Func<T, T, bool> dependent) =>
            group.Any(groupElement => dependent(groupElement, candidate));

        #endregion
    }
}
