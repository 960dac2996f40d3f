/*
 * Extends the base revision-check state with what an update needs: the target revision, optional
 * old and new revisions, and whether the working copy is outdated.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
	public class RevUpdateState : RevCheckConflictState
	{
		public RevUpdateState(IProject project) : base(project)
		{
		}

		public Revision Revision { get; private set; }
		public Option<Revision> OldRevision { get; set; }
		public Option<Revision> NewRevision { get; set; }
		public bool IsOutdatedWorkingCopy { get; set; }

		/// <summary>
		/// Only this override can set Revision, because its setter is private.
		/// </summary>
		public override void SetRevision(Revision revision) => this.Revision = revision;
	}
}
