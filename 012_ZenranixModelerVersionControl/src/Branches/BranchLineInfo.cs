/*
 * Pairs a revision line, fixed at construction, with a last-changed time that callers may update
 * later.
 */
using System;

namespace Zenranix.Modeler.VersionControl.Branches
{
	public sealed class BranchLineInfo
	{
        public BranchLineInfo(IRevLine branch, DateTime lastChanged)
        {
            this.Branch = branch;
			this.LastChanged = lastChanged;
        }

		public IRevLine Branch { get; }

        public DateTime LastChanged { get; set; }
	}
}
