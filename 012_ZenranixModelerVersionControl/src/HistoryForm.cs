/*
 * Shows the revision history of a branch, either whole or narrowed to one storage unit. With a
 * unit, Show sets the inherited commit filter just before the base class shows the form. It keeps
 * commits whose model changes touch that unit or any storage object inside it, plus the
 * branch-creation revision.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Common.Util;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
	internal class HistoryForm : BaseRevisionsForm
	{
		private readonly IStorageUnit unit;

		public override string Title => "History" + (unit != null ? " of " + (Description.TypeAndName(unit, false, true)).TitleCase() : "");

		public HistoryForm(IRemoteRepository repository, IRevLine branch, bool isSprintrProject)
			: base(repository, branch, isSprintrProject)
		{
		}

		public HistoryForm(IRemoteRepository repository, IRevLine branch, IStorageUnit unit, bool isSprintrProject)
			: this(repository, branch, isSprintrProject)
		{
			this.unit = unit;
		}

		public override bool Show()
		{
			if (unit != null)
			{
				// The IDs are collected in a set, so checking each change of each commit is a hash
				// lookup.
				var unitIDs = new HashSet<Guid>(unit.GetAllStorageObjects<IStorageUnit>().Select(u => u.ID));
				// Branch-creation revisions are kept even when they touch none of the unit's
				// objects.
				filterCommit = commit => commit.Metadata.ModelChanges.Exists(c => unitIDs.Contains(c.UnitID)) || IsBranchCreationRevision(commit);
			}
			return base.Show();
		}
	}
}
