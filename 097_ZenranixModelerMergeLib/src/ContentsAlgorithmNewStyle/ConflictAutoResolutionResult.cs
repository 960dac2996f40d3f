/*
 * Holds the result of automatic conflict resolution: groups that can be accepted beyond the
 * unconflicted ones, and the conflicts that still remain unresolved.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public class ConflictAutoResolutionResult
    {
        public ConflictAutoResolutionResult(
            IReadOnlyList<DifferenceGroup> additionalAcceptedGroups,
            IReadOnlyList<Conflict> remainingConflicts)
        {
            this.AdditionalAcceptedGroups = additionalAcceptedGroups;
            this.RemainingConflicts = remainingConflicts;
        }

        /// <summary>
        /// Added to the merger's directly accepted groups when the final result is built.
        /// </summary>
        public IReadOnlyList<DifferenceGroup> AdditionalAcceptedGroups { get; }

        public IReadOnlyList<Conflict> RemainingConflicts { get; }
    }
}
