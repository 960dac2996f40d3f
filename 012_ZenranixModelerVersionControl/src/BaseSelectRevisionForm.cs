/*
 * Turns the revision history dialog into a "Select Revision" picker: activating a row commits the
 * form instead of only selecting that row.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
	internal abstract class BaseSelectRevisionForm : BaseRevisionsForm
	{
		public override string Title
		{
			get { return "Select Revision"; }
		}

        protected BaseSelectRevisionForm(IRemoteRepository remoteRepository, Branches.IRevLine branchLine, bool isSprintrProject)
            : base(remoteRepository, branchLine, isSprintrProject)
		{
		}

		protected override void OnRevisionSelected(IUIFrameworkForm uiForm)
		{
			// Commits the whole form, so the activated row becomes the chosen revision.
			uiForm.Commit();
		}
	}
}
