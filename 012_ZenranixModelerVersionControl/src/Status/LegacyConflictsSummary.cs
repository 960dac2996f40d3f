/*
 * Holds the conflict rows together with the head and mine modification lists. MineCount and
 * HeadCount are read from those lists on each access, not stored.
 */
using Zenranix.Modeler.VersionControl.View.Status.Grid;
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.Status
{
	class LegacyConflictsSummary
	{
		/// <summary>
		/// Computed on every read, so a null MineDiffs or HeadDiffs makes these counts throw
		/// NullReferenceException.
		/// </summary>
		public int MineCount => MineDiffs.Count;
		public int HeadCount => HeadDiffs.Count;
		public IReadOnlyList<LegacyConflictRow> Conflicts { get; }
		public IReadOnlyList<ModificationRow> HeadDiffs { get; }
		public IReadOnlyList<ModificationRow> MineDiffs { get; }

		public LegacyConflictsSummary(IReadOnlyList<LegacyConflictRow> conflicts, IReadOnlyList<ModificationRow> headDiffs, IReadOnlyList<ModificationRow> mineDiffs)
		{
			this.Conflicts = conflicts;
			this.HeadDiffs = headDiffs;
			this.MineDiffs = mineDiffs;
		}
	}
}
