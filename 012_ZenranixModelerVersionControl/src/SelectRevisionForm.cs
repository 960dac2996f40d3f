/*
 * Revision picker that passes the repository, branch line and Sprintr flag to its base and stores
 * the optional checkCommit in an inherited field. The field is null when the argument is omitted.
 */
using System;
using Eto.Forms;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
	class SelectRevisionForm : BaseSelectRevisionForm
	{
		public SelectRevisionForm(IRemoteRepository remoteRepository, IRevLine branchLine, bool isSprintrProject, Func<ICommitInfo, bool> checkCommit = null)
			: base(remoteRepository, branchLine, isSprintrProject)
		{
			this.checkCommit = checkCommit;
		}
	}
}
