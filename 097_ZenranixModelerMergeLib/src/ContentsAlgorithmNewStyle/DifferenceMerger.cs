/*
 * Merges head and mine change buckets. Each side's buckets are first clustered by dependency and
 * flattened into sourced groups. Those groups are then clustered again, this time linking pairs
 * that the conflict detector reports as conflicted. A cluster of one group has no conflict and is
 * accepted as is. Larger clusters become conflicts, which the auto-resolver turns into extra
 * accepted groups or returns as remaining conflicts.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
using Zenranix.Modeler.Utility;
using MoreLinq.Extensions;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    [Service]
    internal class DifferenceMerger : IDifferenceMerger
    {
        private readonly IConflictDetector conflictDetector;
        private readonly IDifferenceDependencyChecker differenceDependencyChecker;

        public DifferenceMerger(
            IConflictDetector conflictDetector,
            IDifferenceDependencyChecker differenceDependencyChecker)
        {
            this.conflictDetector = conflictDetector;
            this.differenceDependencyChecker = differenceDependencyChecker;
        }

        public MergeResult Merge(IEnumerable<DifferenceBucket> headDiffs, IEnumerable<DifferenceBucket> mineDiffs)
        {
            var groupedHeadDifferences = ElementGrouper.GroupByDependency(
                headDiffs,
                differenceDependencyChecker.AreDependent);

            var groupedMineDifferences = ElementGrouper.GroupByDependency(
                mineDiffs,
                differenceDependencyChecker.AreDependent);

            // Example: head group H1 conflicts with mine group M1, and M2 conflicts with nothing;
            // clusters [H1, M1] and [M2] form, and Partition puts [M2] among accepted and [H1, M1]
            // among conflicts.
            var (acceptedAnywayGroups, conflicts) = ElementGrouper
                .GroupByDependency(
                    groupedHeadDifferences.Select(
                        headGroup => new DifferenceGroup.Sourced(
                            DifferenceSource.Head,
                            headGroup.SelectMany(b => (IEnumerable<IDifference>)b).ToList())).Concat(
                        groupedMineDifferences.Select(
                            mineGroup => new DifferenceGroup.Sourced(
                                DifferenceSource.Mine,
                                mineGroup.SelectMany(b => (IEnumerable<IDifference>)b).ToList()))),
                    GroupsAreConflicted)
                .Partition(g => g.Count == 1);

            // If there are no conflicting elements, we don't need the grouping structure anymore -
            // we can just accept all of the differences
            var acceptedGroups = acceptedAnywayGroups.SelectMany(g => g);

            // Every conflict here starts flagged as auto-resolved; leftovers built by the
            // ordered-list handler carry the flag false.
            var conflictObjects = conflicts.Select(g => new Conflict(g, isAutoResolved: true));

            var resolutionResult = new ConflictAutoResolver().Resolve(conflictObjects);

            return new MergeResult(
                acceptedGroups.Concat<DifferenceGroup>(resolutionResult.AdditionalAcceptedGroups).ToList(),
                resolutionResult.RemainingConflicts);
        }

        /// <summary>
        /// Only the Conflicted state links two groups; any other detector state keeps them apart.
        /// </summary>
        private bool GroupsAreConflicted(DifferenceGroup.Sourced group1, DifferenceGroup.Sourced group2)
        {
            return this.conflictDetector.CheckForConflicts(group1, group2) == DifferenceConflictState.Conflicted;
        }
    }
}
