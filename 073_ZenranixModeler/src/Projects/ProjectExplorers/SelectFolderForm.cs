/*
 * Dialog for picking a destination folder or module from the project tree. The tree is created
 * through a delegate when the form collects its controls, and both selection changes and node
 * activation write into TargetFolder. Choosing a node that is not an IFolder clears TargetFolder,
 * and OK is refused with a message while it is null; activating a node also commits the form at
 * once.
 */
using System;
using System.Windows.Forms;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Utility.Trees.Node;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
	internal class SelectFolderForm : DefaultFormSpec
	{
		public IFolder TargetFolder { get; private set; }

		private readonly IProject project;
		private readonly IDialogs dialogs;
		private readonly IStatusCacheManager statusCacheManager;
		private readonly IOnlineServicesManager onlineServicesManager;
		private readonly IExplorerOperations explorerOperations;
		private IUIFrameworkForm uiForm;

		public SelectFolderForm(IProject project, IStatusCacheManager statusCacheManager, IOnlineServicesManager onlineServicesManager, IExplorerOperations explorerOperations, IDialogs dialogs)
		{
			this.project = project;
			this.statusCacheManager = statusCacheManager;
			this.onlineServicesManager = onlineServicesManager;
			this.explorerOperations = explorerOperations;
			this.dialogs = dialogs;
		}

		public override string Title
		{
			get { return "Select Folder or Module"; }
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm _uiForm)
		{
			// Kept so node activation can commit the form later.
			uiForm = _uiForm;

			grp.AddUserControl(() => CreateTree());
		}

		private Control CreateTree()
		{
			var tree = new Tree { RootIsSorted = false };
			tree.BuildTree(ProjectNode.GetProjectTree(explorerOperations, statusCacheManager, dialogs, ProjectTreeType.NewDocumentDialog, project, onlineServicesManager.IsSprintrProject(project)));
			tree.ExpandFirstLevel();
			tree.SelectionChanged += TreeOnSelectionChanged;
			tree.NodeActivated += TreeOnNodeActivated;
			return tree;
		}

		private void TreeOnNodeActivated(Node node)
		{
			// A non-folder node leaves TargetFolder null before the commit.
			TargetFolder = node.Object as IFolder;

			uiForm.Commit();
		}

		private void TreeOnSelectionChanged(object newSelection)
		{
			TargetFolder = newSelection as IFolder;
		}

		/// <summary>
		/// Returning false keeps the dialog open.
		/// </summary>
		public override bool OnOKPressed()
		{
			if (TargetFolder == null)
			{
				dialogs.Info("Please select a folder or a module to move to.");
				return false;
			}

			return base.OnOKPressed();
		}
	}
}
