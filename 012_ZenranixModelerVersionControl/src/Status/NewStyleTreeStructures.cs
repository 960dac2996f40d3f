/*
 * Immutable holders for conflict results. A grouping pairs one Conflict with the modification rows
 * from the head side and the mine side; ConflictGroupRow flattens it into grid rows. A summary
 * collects all groupings plus the rows accepted from each side.
 */
using System.Collections.Generic;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class NewStyleConflictGrouping
    {
        /// <summary>
        /// Stores the lists it receives as they are, without checking them for null.
        /// </summary>
        public NewStyleConflictGrouping(
            Conflict conflict,
            IReadOnlyList<ModificationRow> headDiffs,
            IReadOnlyList<ModificationRow> mineDiffs)
        {
            this.Conflict = conflict;
            this.HeadDiffs = headDiffs;
            this.MineDiffs = mineDiffs;
        }

        public Conflict Conflict { get; }
        public IReadOnlyList<ModificationRow> HeadDiffs { get; }
        public IReadOnlyList<ModificationRow> MineDiffs { get; }
    }

    /// <summary>
    /// The accepted lists hold rows that belong to no conflict group, kept apart by side.
    /// </summary>
    public class NewStyleConflictSummary
    {
        public NewStyleConflictSummary(
            IReadOnlyList<NewStyleConflictGrouping> conflictGroups,
            IReadOnlyList<ModificationRow> acceptedHead,
            IReadOnlyList<ModificationRow> acceptedMine)
        {
            this.ConflictGroups = conflictGroups;
            this.AcceptedHead = acceptedHead;
            this.AcceptedMine = acceptedMine;
        }

        public IReadOnlyList<ModificationRow> AcceptedHead { get; }
        public IReadOnlyList<ModificationRow> AcceptedMine { get; }
        public IReadOnlyList<NewStyleConflictGrouping> ConflictGroups { get; }
    }
}
