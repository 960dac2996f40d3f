/*
 * Matches old and new items using a custom equality and returns pairs in this order: (old, null)
 * for old items with no match among the new ones, (null, new) for new items with no match among
 * the old ones, then (old, new) for matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.SchemaDiffer
{
    public class EqualityPairer<T> where T : class
    {
        private readonly EqualityComparer<T> comparer;

        public EqualityPairer([NotNull] Func<T, T, bool> equalsFunc, [NotNull] Func<T, int> hashCodeFunc)
        {
            comparer = new GenericEqualityComparer<T>(equalsFunc, hashCodeFunc);
        }

        public IEnumerable<(T, T)> Pair(IEnumerable<T> oldItems, IEnumerable<T> newItems)
        {
            var oldList = oldItems.ToList();
            // Except and the hash set both collapse equal items, so each group of equal items
            // yields at most one pair.
            var newSet = newItems.ToHashSet(comparer);
            var realAdditions = oldList.Except(newSet, comparer).ToList();
            var possibleUpdates = oldList.Except(realAdditions, comparer);
            var additions = realAdditions.Select(item => (item, (T)default));
            var deletions = newSet.Except(oldList, comparer).Select(item => ((T)default, item));


            var updates = new List<(T, T)>();
            foreach (var oldItem in possibleUpdates)
            {
                if (newSet.TryGetValue(oldItem, out var newItem))
                {
                    updates.Add((oldItem, newItem));
                }
            }

            return additions.Concat(deletions).Concat(updates);
        }
    }
}
