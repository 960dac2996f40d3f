/*
 * Decides whether two sourced groups of model differences conflict. Groups from the same source
 * never conflict. Otherwise the differences on each side are grouped by object ID, and only IDs
 * that both sides touched are examined. For each shared ID, a set-level check on dependent
 * property changes runs first. Then every left difference is paired with every right difference
 * and tested against pairwise rules, and the first conflict found ends the search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
using Zenranix.Modeler.Utility;
using MoreLinq.Extensions;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    [Service]
    internal class ConflictDetector : IConflictDetector
    {
        public DifferenceConflictState CheckForConflicts(DifferenceGroup.Sourced left, DifferenceGroup.Sourced right)
        {
            if (left.Source == right.Source)
            {
                return DifferenceConflictState.NoConflict;
            }

            var leftGroups = left.Differences.GroupBy(diff => diff.ID);
            var rightGroups = right.Differences.GroupBy(diff => diff.ID);

            // The join is an inner join on ID, so an object changed on only one side never adds a
            // conflict. Each matched group is turned into a list so that it can be enumerated more
            // than once.
            foreach (var (leftDifferences, rightDifferences) in leftGroups.Join(rightGroups,
                leftDifferences => leftDifferences.Key,
                rightDifferences => rightDifferences.Key,
                (leftDifferences, rightDifferences) =>
                    (leftDifferences.ToList(), rightDifferences.ToList())))
            {
                if (CheckForPropertyChangesConflicts(leftDifferences, rightDifferences) ==
                    DifferenceConflictState.Conflicted)
                {
                    return DifferenceConflictState.Conflicted;
                }

                // Cartesian tests every left×right pair; two left and three right differences give
                // six checks. Any stops at the first Conflicted.
                var conflicted = leftDifferences
                    .Cartesian(rightDifferences, CheckForDifferencesConflicts)
                    .Any(result => result == DifferenceConflictState.Conflicted);

                if (conflicted)
                {
                    return DifferenceConflictState.Conflicted;
                }
            }

            return DifferenceConflictState.NoConflict;
        }

        /// <summary>
        /// Pairs that match no case below, such as two deletes, two uses or a create with anything
        /// but a same-ID create, fall through to NoConflict.
        /// </summary>
        private static DifferenceConflictState CheckForDifferencesConflicts(IDifference left, IDifference right)
        {
            switch (left)
            {
                case PropertyChangeDifference leftPcd:
                {
                    switch (right)
                    {
                        case ObjectDeleteDifference:
                        {
                            // A change to a mergeable primitive property on an object that the
                            // other side deletes is allowed; any other property change on it
                            // conflicts.
                            if (leftPcd.PropertyKind == PropertyKind.MergeablePrimitive)
                            {
                                return DifferenceConflictState.NoConflict;
                            }

                            return DifferenceConflictState.Conflicted;
                        }
                        case PropertyChangeDifference rightPcd:
                        {
                            // Changes to different properties can be combined, and so can changes
                            // to a mergeable primitive property; only the left side's kind is
                            // checked here.
                            if (leftPcd.PropertyName != rightPcd.PropertyName ||
                                leftPcd.PropertyKind == PropertyKind.MergeablePrimitive)
                            {
                                return DifferenceConflictState.NoConflict;
                            }

                            // Equal values on both sides lead through the breaks to NoConflict,
                            // while differing values conflict.
                            if (!leftPcd.IsEqual(rightPcd))
                            {
                                return DifferenceConflictState.Conflicted;
                            }

                            break;
                        }
                    }

                    break;
                }
                // This guard must stay ahead of the next case, which would otherwise treat a
                // mergeable primitive change against a delete as a conflict.
                case ObjectDeleteDifference
                    when right is PropertyChangeDifference { PropertyKind: PropertyKind.MergeablePrimitive }:
                {
                    return DifferenceConflictState.NoConflict;
                }
                case ObjectDeleteDifference
                    when right is PropertyChangeDifference or ObjectMoveDifference or MergeableListAddDifference
                        or ObjectUseDifference:
                {
                    return DifferenceConflictState.Conflicted;
                }
                case ObjectMoveDifference when right is ObjectDeleteDifference:
                {
                    return DifferenceConflictState.Conflicted;
                }
                case ObjectMoveDifference leftOmd when right is ObjectMoveDifference rightOmd:
                {
                    // Two moves of one object agree only when they name the same container and the
                    // same property of it.
                    if (leftOmd.ContainerID == rightOmd.ContainerID && leftOmd.PropertyName == rightOmd.PropertyName)
                    {
                        return DifferenceConflictState.NoConflict;
                    }

                    return DifferenceConflictState.Conflicted;
                }
                case MergeableListAddDifference when right is ObjectDeleteDifference:
                {
                    return DifferenceConflictState.Conflicted;
                }
                case ObjectCreateDifference leftOcd:
                {
                    switch (right)
                    {
                        case ObjectCreateDifference rightOcd:
                        {
                            // Same-ID creations of different types are an error rather than a
                            // conflict state; same-type creations break to NoConflict.
                            if (leftOcd.Type != rightOcd.Type)
                            {
                                throw new InvalidOperationException(
                                    $"Objects with ID {left.ID} but of different types ({leftOcd.Type}, {rightOcd.Type}) were created.");
                            }

                            break;
                        }
                    }

                    break;
                }
                case ObjectUseDifference when right is ObjectDeleteDifference:
                {
                    return DifferenceConflictState.Conflicted;
                }
            }

            return DifferenceConflictState.NoConflict;
        }

        /// <summary>
        /// Compares only the names of Dependent property changes, and conflicts only when each side
        /// changed one that the other did not. Left {A} against right {B} conflicts. Left {A, B}
        /// against right {A} does not, because right adds nothing that left lacks. Empty sides
        /// never conflict.
        /// </summary>
        private static DifferenceConflictState CheckForPropertyChangesConflicts(IEnumerable<IDifference> left,
            IEnumerable<IDifference> right)
        {
            var leftDependentPcds = left.OfType<PropertyChangeDifference>()
                .Where(pcd => pcd.PropertyKind == PropertyKind.Dependent)
                .Select(diff => diff.PropertyName)
                .ToList();
            var rightDependentPcds = right.OfType<PropertyChangeDifference>()
                .Where(pcd => pcd.PropertyKind == PropertyKind.Dependent)
                .Select(diff => diff.PropertyName)
                .ToList();
            if (leftDependentPcds.Except(rightDependentPcds).Any() &&
                rightDependentPcds.Except(leftDependentPcds).Any())
            {
                return DifferenceConflictState.Conflicted;
            }

            return DifferenceConflictState.NoConflict;
        }
    }
}
