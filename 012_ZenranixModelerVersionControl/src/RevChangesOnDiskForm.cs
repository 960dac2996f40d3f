/*
 * Shows the current changes on disk in a dialog with only a Close button. Show must be used to
 * open it. It first asks version control for the changes under a progress indicator. On an error,
 * it passes the error to the interactive error handler and shows nothing. Otherwise it builds the
 * form part that CollectControls renders.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl
{
	public class RevChangesOnDiskForm : DefaultFormSpec
	{
		private readonly IVersionControlManager versionControlManager;
		private readonly IVersionControlErrorManager versionControlErrorManager;
		private readonly RevStatusCache statusCache;

		private readonly IProject project;
		/// <summary>
		/// This is assigned only by RetrieveChanges, so CollectControls relies on Show having run
		/// it first.
		/// </summary>
		private RevChangesOnDiskFormPart formPart;

		public RevChangesOnDiskForm(IVersionControlManager versionControlManager, IVersionControlErrorManager versionControlErrorManager, RevStatusCache statusCache, IProject project)
		{
			this.versionControlManager = versionControlManager;
			this.versionControlErrorManager = versionControlErrorManager;
			this.statusCache = statusCache;
			this.project = project;
		}

		public override string Title
		{
			get { return "Changes on Disk"; }
		}

		public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
		{
			yield return new CloseButton("Close", true, false, false);
		}

		private bool RetrieveChanges()
		{
			var operation = versionControlManager.GetOperation<IGetChangesOnDiskOperation>(project.ProjectDir);
			var result = ProgressUtil.Do("Checking for changes...", () => operation.Execute(project.ProjectDir));

			if (ResultOkErrorUtil.IsError(result, out var error))
			{
				versionControlErrorManager.HandleErrorInteractive(error);
				return false;
			}

			// Whether the status cache holds any items decides the form part's second argument.
			var hasIgnoredChanges = statusCache.Items.Count > 0;
			formPart = new RevChangesOnDiskFormPart(result.OkValue, hasIgnoredChanges);

			return true;
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			formPart.CollectControls(grp, 400);
		}

		public bool Show()
		{
			// The && short-circuits, so the dialog opens only after the changes have been
			// retrieved without error, and the method then returns the dialog's result.
			return RetrieveChanges() && DialogUtils.ShowDialog(this);
		}
	}
}
