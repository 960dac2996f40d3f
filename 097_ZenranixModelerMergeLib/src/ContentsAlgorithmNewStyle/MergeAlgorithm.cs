/*
 * Performs a three-way merge of model contents. Head and mine are each compared against base;
 * non-conflicting change groups are accepted and clashing ones become conflicts. MergeContents
 * first unifies ids in head and mine, changing those trees in place, so that differences computed
 * against the base dictionary use matching ids. It then groups each side's buckets with the
 * dependency checker, pools the sourced groups from both sides and groups them again by conflict.
 * List-order conflicts on mergeable ordered lists are found separately and appended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using MoreLinq;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    [Service]
    internal class MergeAlgorithm : IMergeAlgorithm
    {
        #region Constructors

        public MergeAlgorithm(
            IDifferenceDependencyChecker differenceDependencyChecker,
            IConflictDetector conflictDetector,
            IListOrderConflictDetector listOrderConflictDetector)
        {
            this.differenceDependencyChecker = differenceDependencyChecker;
            this.conflictDetector = conflictDetector;
            this.listOrderConflictDetector = listOrderConflictDetector;
        }

        #endregion

        #region IMergeAlgorithm implementation

        public MergeResult MergeContents(
            MprObject baseContents,
            MprObject headContents,
            MprObject mineContents)
        {
            var baseDictionary = baseContents.CreateDictionary();

            // Must run before the differences are computed, or matching new children on the two
            // sides would carry unrelated ids.
            new GuidUnifier(baseDictionary, headContents).Unify();
            new GuidUnifier(baseDictionary, mineContents).Unify();

            var headBucket = new DifferenceComputer(baseDictionary, headContents).ComputeDifferences();
            var mineBucket = new DifferenceComputer(baseDictionary, mineContents).ComputeDifferences();

            var headGroups = headBucket.GroupByDependency(differenceDependencyChecker.AreDependent);
            var mineGroups = mineBucket.GroupByDependency(differenceDependencyChecker.AreDependent);

            // The second grouping compares every pair of pooled groups, including pairs from the
            // same side. Partition puts single-group clusters in the first result. Example: if
            // head groups H1 and H2 and mine group M1 exist, and H1 clashes with M1, then [H1, M1]
            // becomes a conflict and [H2] is accepted.
            var (acceptedGroups, combinedGroups) = headGroups.Select(headGroup =>
                    new DifferenceGroup.Sourced(DifferenceSource.Head,
                        headGroup.SelectMany(b => b).ToList()))
                .Concat(mineGroups.Select(mineGroup => new DifferenceGroup.Sourced(DifferenceSource.Mine,
                    mineGroup.SelectMany(b => b).ToList())))
                .GroupByDependency(GroupsAreConflicted)
                .Partition(g => g.Count == 1);

            // Each accepted cluster holds exactly one Sourced group, so flattening yields the
            // groups themselves.
            var acceptedGroupList = acceptedGroups
                .SelectMany(g => g)
                .ToList();

            // Each cluster of two or more mutually linked groups becomes one Applicable conflict.
            var conflictList = combinedGroups
                .Select(g => new Conflict.Applicable(g))
                .ToList();

            var listConflicts = listOrderConflictDetector.CheckForConflicts(
                GetOrderedListDifferences(baseDictionary, headBucket),
                GetOrderedListDifferences(baseDictionary, mineBucket));

            return new MergeResult(acceptedGroupList, conflictList.Concat<Conflict>(listConflicts).ToList());
        }

        #endregion

        #region Private methods

        private bool GroupsAreConflicted(DifferenceGroup.Sourced group1, DifferenceGroup.Sourced group2) =>
            conflictDetector.CheckForConflicts(group1, group2) == DifferenceConflictState.Conflicted;

        private static IEnumerable<IMergeableListDifference> GetOrderedListDifferences(
            Dictionary<Guid, MprObject> baseDictionary, IEnumerable<DifferenceBucket> buckets)
        {
            return buckets.SelectMany(b => b)
                .OfType<IMergeableListDifference>()
                .Where(d => MergeableOrderedListsRegistry.IsMergeableOrdered(baseDictionary[d.ID].Type, d.PropertyName));
        }

        #endregion

        #region Private fields

        private readonly IDifferenceDependencyChecker differenceDependencyChecker;
        private readonly IConflictDetector conflictDetector;
        private readonly IListOrderConflictDetector listOrderConflictDetector;

        #endregion
    }
}
