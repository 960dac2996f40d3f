/*
 * Finds order conflicts between the head and mine changes to the same list property. Differences
 * from both sides are matched on container id and property name through a full join. A difference
 * with no partner on the other side yields nothing. Each head/mine pair sharing a key is judged by
 * CheckConflicted. Only pairs judged Conflicted become Conflict.ListOrder entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MoreLinq;
using Zenranix.Common;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    [Service]
    internal class ListOrderConflictDetector : IListOrderConflictDetector
    {
        #region IListOrderConflictDetector implementation

        public IEnumerable<Conflict.ListOrder> CheckForConflicts(
            IEnumerable<IMergeableListDifference> headListDiffs,
            IEnumerable<IMergeableListDifference> mineListDiffs)
        {
            // The anonymous key type gives value equality on ID and PropertyName. Values() keeps
            // only the Some results, which drops unmatched and non-conflicting pairs.
            return headListDiffs.FullJoin(mineListDiffs,
                d => new { d.ID, d.PropertyName },
                headDiff => (Option<Conflict.ListOrder>)Option.None,
                mineDiff => (Option<Conflict.ListOrder>)Option.None,
                (headDiff, mineDiff) => GetOptionalConflict(headDiff, mineDiff))
                .Values();
        }

        #endregion

        #region Private methods

        private static Option<Conflict.ListOrder> GetOptionalConflict(
            IMergeableListDifference headDiff, 
            IMergeableListDifference mineDiff)
        {
            if (CheckConflicted(headDiff, mineDiff) != DifferenceConflictState.Conflicted)
            {
                return Option.None;
            }
            // ID and PropertyName are taken from the head difference. The join key guarantees that
            // mine has the same ones.
            return Option.Some(new Conflict.ListOrder(
                headDiff.ID,
                headDiff.PropertyName,
                headDiff,
                mineDiff));        
        }

        /// <summary>
        /// Handles add, remove and reorder differences. Where head and mine are of different kinds,
        /// the arguments are swapped so the add, or else the remove, is treated as head. Any other
        /// difference type throws InvalidOperationException.
        /// </summary>
        private static DifferenceConflictState CheckConflicted(
            IMergeableListDifference headDiff, 
            IMergeableListDifference mineDiff)
        {
            switch (headDiff)
            {
                case MergeableListAddDifference headAddDiff:
                {
                    switch (mineDiff)
                    {
                        case MergeableListAddDifference mineAddDiff:
                        {
                            // Add against add conflicts when exactly one of these differs: the
                            // insertion context or the added element. Example: both sides add X,
                            // but one puts it after A and the other after B, so this is a
                            // conflict. Both sides insert at the same spot but add Y and Z, so the
                            // order is ambiguous and this is also a conflict. If everything
                            // matches, or everything differs, there is no conflict.
                            var contextDontMatch = headAddDiff.PreviousBaseElementID != mineAddDiff.PreviousBaseElementID ||
                                        headAddDiff.NextBaseElementID != mineAddDiff.NextBaseElementID ||
                                        headAddDiff.RelativeIndex != mineAddDiff.RelativeIndex;

                            var indexesDontMatch = headAddDiff.AddedID != mineAddDiff.AddedID;

                            if (contextDontMatch && !indexesDontMatch)
                            {
                                return DifferenceConflictState.Conflicted;
                            }
                            
                            if (!contextDontMatch && indexesDontMatch)
                            {
                                return DifferenceConflictState.Conflicted;
                            }

                            return DifferenceConflictState.NoConflict;
                        }
                        case MergeableListRemoveDifference mineRemoveDiff:
                        {
                            // An add conflicts with a remove only when the removed element is one
                            // of the add's two base neighbours.
                            if (headAddDiff.PreviousBaseElementID != mineRemoveDiff.RemovedID &&
                                headAddDiff.NextBaseElementID != mineRemoveDiff.RemovedID)
                            {
                                return DifferenceConflictState.NoConflict;
                            }
                            
                            return DifferenceConflictState.Conflicted;
                        }
                        case MergeableListReorderDifference mineReorderDiff:
                        {
                            // The add survives a reorder only if its previous neighbour still sits
                            // directly before its next neighbour. Example: adding between A and B
                            // with a final list of [C, A, B] gives indexes 1 and 2, so there is no
                            // conflict. With [B, A, C] the indexes are 1 and 0, so there is a
                            // conflict. A neighbour missing from the list gives -1, which is also
                            // a conflict.
                            var headIndex = mineReorderDiff.FinalList.IDs.IndexOf(headAddDiff.PreviousBaseElementID);
                            
                            var mineIndex = mineReorderDiff.FinalList.IDs.IndexOf(headAddDiff.NextBaseElementID);

                            if (headIndex >= 0 && mineIndex >= 0 && mineIndex - 1 == headIndex)
                            {
                                return DifferenceConflictState.NoConflict;
                            }
                            
                            return DifferenceConflictState.Conflicted;
                        }
                        default:
                            throw new InvalidOperationException();
                    }
                }
                // A remove never conflicts with another remove or with a reorder. A remove against
                // an add is delegated with the arguments swapped.
                case MergeableListRemoveDifference _:
                {
                    switch (mineDiff)
                    {
                        case MergeableListAddDifference mineAddDiff:
                            // Swapping the arguments lands in the add branch, so the order of head
                            // and mine does not change the result.
                            return CheckConflicted(mineDiff, headDiff);
                        case MergeableListRemoveDifference _:
                            return DifferenceConflictState.NoConflict;
                        case MergeableListReorderDifference _:
                            return DifferenceConflictState.NoConflict;
                        default:
                            throw new InvalidOperationException();
                    }
                }
                case MergeableListReorderDifference headReorderDiff:
                {
                    switch (mineDiff)
                    {
                        case MergeableListAddDifference mineAddDiff:
                            // Reorder against add or remove swaps the arguments. Against a remove
                            // it ends in the remove branch, which reports no conflict.
                            return CheckConflicted(mineDiff, headDiff);
                        case MergeableListRemoveDifference mineRemoveDiff:
                            return CheckConflicted(mineDiff, headDiff);
                        case MergeableListReorderDifference mineReorderDiff:
                        {
                            var headIDs = headReorderDiff.FinalList.IDs;
                            var mineIDs = mineReorderDiff.FinalList.IDs;

                            // Intersect keeps the ids both sides share, in each side's own order
                            // and without duplicates. Example: head [A, B, C] and mine [B, A, D]
                            // give [A, B] against [B, A], which is a conflict.
                            var independentHeadIDs = headIDs.Intersect(mineIDs);

                            var independentMineIDs = mineIDs.Intersect(headIDs);

                            if (independentHeadIDs.SequenceEqual(independentMineIDs))
                            {
                                return DifferenceConflictState.NoConflict;
                            }
                            
                            return DifferenceConflictState.Conflicted;
                        }
                        default:
                            throw new InvalidOperationException();
                    }
                }
                default:
                    throw new InvalidOperationException();
            }
        }

        #endregion
    }
}
