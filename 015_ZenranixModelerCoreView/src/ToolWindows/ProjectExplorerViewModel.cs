using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.VersionControl.Status;
using IProject = Zenranix.Modeler.Core.IProject;
using Node = Zenranix.Modeler.Utility.Trees.Node;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	/// <summary>
	/// Tree view model for the project explorer; it rebuilds its nodes whenever the project opens,
	/// its structure changes or the version control status cache changes.
	/// </summary>
	internal class ProjectExplorerViewModel : TreeViewModel<object>, IToolWindowContentViewModel
	{
		private readonly IStatusCacheManager statusCacheManager;
		private readonly IExplorerOperations explorerOperations;
		private readonly IDialogs dialogs;
		private readonly IModelerSettingsManager modelerSettingsManager;
		private readonly Func<ICommand> handleEditCommand;
		private IProject project;

		public ProjectExplorerViewModel(
			IProjectManager projectManager, IStatusCacheManager statusCacheManager, 
			IExplorerOperations explorerOperations, IDialogs dialogs, 
			ITabbedEditorManager tabbedEditorManager, IModelerSettingsManager modelerSettingsManager,
			Func<ICommand> handleEditCommand
		) : base(new ProjectExplorerSelectionStrategy<object>())
		{
			this.statusCacheManager = statusCacheManager;
			this.explorerOperations = explorerOperations;
			this.dialogs = dialogs;
			this.modelerSettingsManager = modelerSettingsManager;
			this.handleEditCommand = handleEditCommand;
			projectManager.ProjectOpened += OnProjectOpened;
			projectManager.ProjectClosed += OnProjectClosed;
			projectManager.ProjectStructureChanged += Rebuild;
			statusCacheManager.CacheChanged += OnCacheChanged;
			tabbedEditorManager.ActiveEditorChanged += OnActiveTabbedEditorChanged;
		}

		private void OnActiveTabbedEditorChanged(ITabbedEditor activeEditor)
		{
			if (modelerSettingsManager.Settings.KeepActiveDocumentSelected)
			{
				SelectedElement = activeEditor?.Document;
			}
		}

		public ModelerDockControl LegacyModelerDockControl { get; set; }

		public IEnumerable<IDocument> SelectedDocuments => SelectedElements.OfType<IDocument>();

		public IToolWindowViewModel ToolWindowViewModel { get; set; }

		public override bool AllowDragDrop => true;

		public ICommand HandleEditCommand => handleEditCommand();
		
		private readonly object rebuildLock = new object();

		/// <summary>
		/// Monitor.TryEnter makes a rebuild that arrives while another is still running return at
		/// once instead of waiting, so overlapping requests collapse into one.
		/// </summary>
		private void Rebuild()
		{
			try
			{
				if (Monitor.TryEnter(rebuildLock))
				{
					Nodes = GetProjectTree();
				}
			}
			finally
			{
				// Exit only when this thread holds the lock; TryEnter may have failed, and Exit
				// without ownership would throw.
				if (Monitor.IsEntered(rebuildLock))
				{
					Monitor.Exit(rebuildLock);
				}
			}
		}

		private IEnumerable<Node> GetProjectTree()
			=> Zenranix.Modeler.Utility.DIContainer.ServiceLocator.Resolve<IProjectTreeProvider>()
				.CreateProjectTree(ProjectTreeType.ProjectExplorer, explorerOperations).Cast<Node>();

		/// <summary>
		/// Clears the tree, selection and filter so nothing from the closed project stays visible
		/// or selectable.
		/// </summary>
		private void OnProjectClosed(IProject closedProject, bool modelerIsClosing)
		{
			project = null;
			SelectedElement = null;
			Nodes = Enumerable.Empty<INode>();
			FilterText = null;
		}

		/// <summary>
		/// The filter is reset before the rebuild so the new tree is not shown filtered by text
		/// typed for the old project.
		/// </summary>
		private void OnProjectOpened(IProject openedProject, bool isNewProject)
		{
			FilterText = null;
			project = openedProject;
			Rebuild();
			// The project node is the first root node, so selecting it only works after the
			// rebuild has filled Nodes.
			SelectedElement = GetProjectNode().Object;
		}

		private void OnCacheChanged()
		{
			// A cache change can arrive while no project is open; there is nothing to rebuild
			// then.
			if (project == null)
			{
				return;
			}
			Rebuild();
		}

		public override IEnumerable<MenuItemModel> CollectContextMenuItems(INode<object> node)
		{
			// A null node, such as a right-click on empty space, falls back to the project node's
			// menu.
			var selectedNode = node ?? GetProjectNode();
			return base.CollectContextMenuItems(selectedNode);
		}

		private INode<object> GetProjectNode() => Nodes.FirstOrDefault();

		/// <summary>
		/// Walks from the selected item up through its parents and returns the first folder whose
		/// module is editable, or null if there is none.
		/// </summary>
		public IFolder GetDeepestEditableContainerForSelection()
		{
			IFolder folderOrModule = null;

			bool IsEditableFolderOrModule(ITreeItemViewModel treeGridItem)
			{
				// The local function also records the folder it checked, so when the loop ends the
				// captured value is the match, or null if the root was passed.
				folderOrModule = treeGridItem?.GetNode<object>().Object as IFolder;
				return folderOrModule?.GetModule().IsEditable == true;
			}

			for (var item = SelectedItem; item != null && !IsEditableFolderOrModule(item); item = item.Parent)
			{
			}

			return folderOrModule;
		}
	}
}
