/*
 * Holds conflict rows together with the modification rows accepted from head and from mine. The
 * lists are stored as given, without copying or null checks, and the getters have no setters.
 */
using Zenranix.Modeler.VersionControl.View.Status.Grid;
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.Status
{
	class ConflictsSummary
	{
		public ConflictsSummary(IReadOnlyList<ConflictRow> conflictRows, IReadOnlyList<ModificationRow> acceptedHead, IReadOnlyList<ModificationRow> acceptedMine)
		{
			this.ConflictRows = conflictRows;
			this.AcceptedHead = acceptedHead;
			this.AcceptedMine = acceptedMine;
		}

		public IReadOnlyList<ModificationRow> AcceptedHead { get; }
		public IReadOnlyList<ModificationRow> AcceptedMine { get; }
		public IReadOnlyList<ConflictRow> ConflictRows { get; }
	}
}
