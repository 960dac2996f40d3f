/*
 * Adds a developer-menu "Version Control" entry with one sub-item, "Merge Git Branch", that
 * fetches branches for the open project's checkout and opens a merge wizard with them. The action
 * looks up the checkout from the project's file path. It picks the get-branches operation that
 * matches the remote's version-control system and runs it under a progress display. The wizard
 * then receives the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.View.MergeForm;
using MoreLinq;

namespace Zenranix.Modeler.VersionControl.View
{
	[Service]
	class VersionControlDevMenuProvider : IDevMenuProvider
	{
		private readonly IProjectManager projectManager;
		private readonly ILocalCheckoutFactory localCheckoutFactory;
		private readonly Core.VersionControl.IVersionControlManager versionControlManager;

		public VersionControlDevMenuProvider(IProjectManager projectManager, ILocalCheckoutFactory localCheckoutFactory, Core.VersionControl.IVersionControlManager versionControlManager)
		{
			this.projectManager = projectManager;
			this.localCheckoutFactory = localCheckoutFactory;
			this.versionControlManager = versionControlManager;
		}

		public IEnumerable<ToolStripItem> CreateItems()
		{
			// The sub-items are gathered into an array up front because the menu item takes them
			// as an array.
			yield return new ToolStripMenuItem("Version Control", null, CreateSubItems().ToArray());
		}

		private IEnumerable<ToolStripItem> CreateSubItems()
		{
			yield return Main.DevMenuPlugin.CreateItem("Merge Git Branch", Keys.None, OpenGitMergeBranchForm);
		}

		private void OpenGitMergeBranchForm()
		{
			// Without an open project there is no file path to locate a checkout from, and outside
			// a version-control checkout there is no remote, so the menu action does nothing.
			if (projectManager.Project == null)
			{
				return;
			}

			var checkout = localCheckoutFactory.TryCreate(projectManager.Project.FilePath);
			if (!checkout.HasValue)
			{
				return;
			}

			// The query runs inside ProgressUtil.Do under a "Getting branches..." caption, and its
			// outcome is an ok-or-error value. Map keeps only the first item of each branch tuple.
			var progressResult = ProgressUtil.Do("Getting branches...", () =>
			{
				var (remote, _) = checkout.Value;
				return versionControlManager
					.GetOperation<IGetBranchesOperation>(remote.VersionControlSystem)
					.Execute(new GetBranchesRequest(remote, Option.Some(projectManager.Project.ProjectDir)))
					.Map(r => r.Branches.Select(t => t.Item1));
			});

			// On error the method returns silently, and no wizard is shown.
			if (progressResult.IsError)
			{
				return;
			}

			// ShowDialog blocks until the wizard closes.
			GitMergeBranchWizard wizard = new GitMergeBranchWizard(progressResult.OkValue);
			wizard.ShowDialog();
		}
	}
}
