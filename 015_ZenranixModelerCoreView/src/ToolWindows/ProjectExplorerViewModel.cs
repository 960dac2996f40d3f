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
		private readonly IProjectTreeProvider projectTreeProvider;
		private readonly Func<ICommand> handleEditCommand;
		private IProject project;

		public ProjectExplorerViewModel(
			IProjectManager projectManager, IStatusCacheManager statusCacheManager, 
			IExplorerOperations explorerOperations, IDialogs dialogs, 
			ITabbedEditorManager tabbedEditorManager, IModelerSettingsManager modelerSettingsManager,
			IProjectTreeProvider projectTreeProvider, Func<ICommand> handleEditCommand
		) : base(new ProjectExplorerSelectionStrategy<object>())
		{
			this.statusCacheManager = statusCacheManager;
			this.explorerOperations = explorerOperations;
			this.dialogs = dialogs;
			this.modelerSettingsManager = modelerSettingsManager;
			this.projectTreeProvider = projectTreeProvider;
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
		private volatile bool rebuildRequested;

		/// <summary>
		/// A rebuild that arrives while another is still running neither runs at the same time nor
		/// waits (the running one may be waiting for the GUI thread to take its nodes): it leaves a
		/// request, and the running one builds once more when it is done.
		/// </summary>
		private void Rebuild()
		{
			rebuildRequested = true;
			while (rebuildRequested && Monitor.TryEnter(rebuildLock))
			{
				try
				{
					rebuildRequested = false;
					Nodes = GetProjectTree();
				}
				finally
				{
					Monitor.Exit(rebuildLock);
				}
			}
		}

		private IEnumerable<INode<object>> GetProjectTree()
			=> projectTreeProvider.CreateProjectTree(ProjectTreeType.ProjectExplorer, explorerOperations);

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
			// rebuild has filled Nodes; while another thread's rebuild runs there may be none yet.
			SelectedElement = GetProjectNode()?.Object;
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
				// The local function records the folder only when it matches, so when the loop ends
				// the captured value is the match, or null if the root was passed.
				var folder = treeGridItem?.GetNode<object>().Object as IFolder;
				if (folder?.GetModule().IsEditable != true)
					return false;
				folderOrModule = folder;
				return true;
			}

			for (var item = SelectedItem; item != null && !IsEditableFolderOrModule(item); item = item.Parent)
			{
			}

			return folderOrModule;
		}
	}
}
