using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
using Zenranix.Modeler.Utility;
using static MoreLinq.Extensions.ChooseExtension;
using static MoreLinq.Extensions.PartitionExtension;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    /// <summary>
    /// ELC-2304 - allow the very restricted case of applying two changes to an ordered list.
    /// VERY IMPORTANTLY - every time a sequence contained in some item is modified, adding something at the end of this
    /// sequence, that item will also get marked by the comparison & diff creation algorithms as modified.
    /// </summary>
    internal class MergeableOrderedListConflictHandler
    {
        private IEnumerable<(DifferenceGroup.Sourced, DifferenceGroup.Sourced)> joinedGroups;

        private MergeableOrderedListConflictHandler()
        {
        }

        public static Option<MergeableOrderedListConflictHandler> TryCreate(Conflict conflict)
        {
            var handler = new MergeableOrderedListConflictHandler();
            if (!handler.Prepare(conflict))
            {
                return Option.None;
            }

            return Option.Some(handler);
        }

        private bool Prepare(Conflict conflict)
        {
            // Partition yields the matching items first, so mine comes before head.
            var (mineGroups, headGroups) = conflict.DifferenceGroups.Partition(g => g.Source == DifferenceSource.Mine);

            // A group contains a single MergeableOrderedListDifference, that's what FilterMergeableOrderedListChangeGroup checks
            var mergeableMineGroups = mineGroups.Where(FilterMergeableOrderedListChangeGroup);
            var mergeableHeadGroups = headGroups.Where(FilterMergeableOrderedListChangeGroup);

            // Pairs mine and head groups that change the same list property of the same container.
            // Join is lazy, so this query runs again on each enumeration.
            joinedGroups = mergeableMineGroups
                .Join(
                    mergeableHeadGroups,
                    MergeableOrderedListChangeJoinKeySelector,
                    MergeableOrderedListChangeJoinKeySelector,
                    (mineGroup, headGroup) => (mineGroup, headGroup));

            // Without a matched pair there is nothing this handler can merge.
            return joinedGroups.Any();
        }

        // Currently we can only resolve conflicts for groups with a single MergeableOrderedListDifference in them.
        public (IList<DifferenceGroup>, IEnumerable<Conflict>) Handle()
        {
            var finalGroups = new List<DifferenceGroup>();
            var remainingConflicts = new List<Conflict>();

            foreach (var (mineGroup, headGroup) in this.joinedGroups)
            {
                var (finalGroup, remainingConflict) = HandleMergeableOrderedListConflict(mineGroup, headGroup);
                finalGroups.Add(finalGroup);
                OptionUtil.Do(remainingConflict, remainingConflicts.Add);
            }

            return (finalGroups, remainingConflicts);
        }

        private static bool FilterMergeableOrderedListChangeGroup(DifferenceGroup group)
        {
            // Groups with zero or several list differences are left out, which keeps the Single
            // calls below from throwing.
            return group.Differences.OfType<MergeableOrderedListDifference>().Count() == 1;
        }

        private static (Guid, string) MergeableOrderedListChangeJoinKeySelector(DifferenceGroup group)
        {
            var onlyMergeableListDifference = group.Differences
                .OfType<MergeableOrderedListDifference>()
                .Single();

            return (onlyMergeableListDifference.ID, onlyMergeableListDifference.PropertyName);
        }

        private static (DifferenceGroup Group, Option<Conflict> RemainingConflict) HandleMergeableOrderedListConflict(
            DifferenceGroup.Sourced mine,
            DifferenceGroup.Sourced head)
        {
            // Only the list difference is merged; all other differences from both sides are kept
            // as they are in the final group.
            var (mineListDifference, otherMineDifferences) = PartitionDifferences(mine.Differences);
            var (headListDifference, otherHeadDifferences) = PartitionDifferences(head.Differences);

            // Strategy:
            // - Start with all IDs in mine's FinalList and remove every ID that head removed.
            // - For each of head's adds, insert the added ID between its previous and next elements
            //   when those are adjacent in the list (or at the start or end of the list).
            // - An add that can't be placed that way is conflicted: its ID is appended at the end of the list
            //   and the conflict is kept.
            var finalList = mineListDifference.FinalList.IDs.ToList();
            // List.Remove drops only the first occurrence and does nothing if the ID is missing,
            // for example when mine also removed it.
            headListDifference.Removes.ForEach(id => finalList.Remove(id));
            // Choose keeps the IDs of only the conflicted additions, in head's order. Successful
            // additions are inserted into finalList as a side effect, so later additions can use
            // them as neighbours.
            var conflicts = headListDifference.Adds
                .Choose(
                    addition =>
                    {
                        var state = TryAddElementToFinalList(addition, finalList);

                        return (state == DifferenceConflictState.Conflicted, addition.AddedID);
                    })
                .ToList();

            finalList.AddRange(conflicts);

            // The merged difference carries empty Adds and Removes; only its FinalList holds the
            // result.
            var finalGroup = new DifferenceGroup.Plain(
                otherMineDifferences
                    .Concat(otherHeadDifferences)
                    .Append(
                        new MergeableOrderedListDifference(
                            mineListDifference.ID,
                            mineListDifference.PropertyName,
                            new ObjectList(finalList),
                            adds: Array.Empty<MergeableOrderedListAddition>(),
                            removes: Array.Empty<Guid>()))
                    .ToList());

            // Even with every add placed, a difference in the elements both sides kept means their
            // order disagrees, so the conflict stays.
            if (!conflicts.Any()
                && !ContainedElementsApparentlyTouched())
            {
                return (finalGroup, Option.None);
            }

            // The conflict keeps only the two list differences; the merged group is still
            // returned, so the caller gets both.
            var remainingConflict =
                new Conflict(
                    new[]
                    {
                        new DifferenceGroup.Sourced(
                            DifferenceSource.Mine,
                            new[] { mineListDifference }),
                        new DifferenceGroup.Sourced(
                            DifferenceSource.Head,
                            new[] { headListDifference })
                    },
                    isAutoResolved: false);

            return (finalGroup, Option.Some(remainingConflict));

            // If some contained element was touched, but the container was still considered unmodified overall,
            // it's a sign that the container apparently touched elements potentially in a conflicting way
            // (example - head has an element added at the end, mine has the same element removed from the end;
            // those operations are dependent, and the result is that the sequence is considered unchanged).
            bool ContainedElementsApparentlyTouched()
            {
                var mineFinal = mineListDifference.FinalList.IDs;
                var headFinal = headListDifference.FinalList.IDs;
                var mineExceptAdds = mineFinal
                    .Except(mineListDifference.Adds.Select(d => d.AddedID))
                    .Except(headListDifference.Removes)
                    .ToList();
                var headExceptAdds = headFinal
                    .Except(headListDifference.Adds.Select(d => d.AddedID))
                    .Except(mineListDifference.Removes)
                    .ToList();

                // Example: mine [A, B, X] with X added, head [B, A]; this gives [A, B] against [B,
                // A], so an order change counts as touched.
                return !mineExceptAdds.SequenceEqual(headExceptAdds);
            }
        }

        private static (MergeableOrderedListDifference, IEnumerable<IDifference>) PartitionDifferences(
            IEnumerable<IDifference> differences)
        {
            var (listDifference, others) = differences.Partition(diff => diff is MergeableOrderedListDifference);

            return (listDifference.Cast<MergeableOrderedListDifference>().Single(), others);
        }

        private static DifferenceConflictState TryAddElementToFinalList(
            MergeableOrderedListAddition addition,
            List<Guid> finalList)
        {
            // FindIndex returns -1 when no element matches, so an empty previous ID, meaning the
            // start of the list, gives -1 here.
            var prevIndex = finalList.FindIndex(id => id == addition.PreviousElementID);
            var nextIndex = finalList.FindIndex(id => id == addition.NextElementID);

            // A missing next element is taken to mean the end of the list; the check below turns
            // this into a conflict when a real next element was named.
            if (nextIndex == -1)
            {
                // Special case
                nextIndex = finalList.Count;
            }

            if (addition.PreviousElementID != Guid.Empty && prevIndex == -1)
            {
                return DifferenceConflictState.Conflicted;
            }

            if (addition.NextElementID != Guid.Empty && nextIndex == finalList.Count)
            {
                return DifferenceConflictState.Conflicted;
            }

            // Both neighbours must still be next to each other. Example: prev at 2 and next at 3
            // inserts at 3; an empty prev (-1) with next at 0 inserts at the start.
            if (nextIndex - prevIndex != 1)
            {
                return DifferenceConflictState.Conflicted;
            }

            finalList.Insert(nextIndex, addition.AddedID);

            return DifferenceConflictState.NoConflict;
        }
    }
}
