/*
 * Holds the App Explorer tree for the open project and keeps it current. The constructor
 * subscribes to the project open, close and structure events and to both status cache events.
 * Opening, structural changes, and cache changes while a project is open rebuild the whole tree
 * through the project tree provider; closing empties it. Rebuild requests may come from several
 * threads and are merged by a lock and a flag. The class also answers the selection queries that
 * the explorer manager forwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal class ProjectExplorerViewModel : TreeViewModel<object, IconsAndLabelTreeItemViewModel>, IToolWindowContentViewModel, IAppExplorerViewModel
	{
		private readonly IExplorerOperations explorerOperations;
		private readonly IProjectTreeProvider projectTreeProvider;
		private readonly object rebuildLock = new object();
		/// <summary>
		/// Marked volatile so that a request set on one thread is seen by the thread running the
		/// rebuild loop.
		/// </summary>
		private volatile bool rebuildRequested;
		private readonly Func<ICommand> handleEditCommand;

		private IProject project;

		public ProjectExplorerViewModel(IProjectManager projectManager, IStatusCacheManager statusCacheManager, IExplorerOperations explorerOperations, IProjectTreeProvider projectTreeProvider,
			Func<ICommand> handleEditCommand) : base(new ProjectExplorerSelectionStrategy<object>())
		{
			this.explorerOperations = explorerOperations;
			this.projectTreeProvider = projectTreeProvider;
			this.handleEditCommand = handleEditCommand;
			projectManager.ProjectOpened += OnProjectOpened;
			projectManager.ProjectClosed += OnProjectClosed;
			projectManager.ProjectStructureChanged += Rebuild;
			statusCacheManager.CacheChanged += OnCacheChanged;
			statusCacheManager.FileSystemCacheChanged += OnCacheChanged;

			ShowLevelIndicators = true;
			AlternateRootNodeBackgroundColor = true;
		}

		public IEnumerable<IDocument> SelectedDocuments => SelectedElements.OfType<IDocument>();

		public IToolWindowViewModel ToolWindowViewModel { get; set; }

		public override bool AllowDragDrop => true;

		public ICommand HandleEditCommand => handleEditCommand();

		/// <summary>
		/// If a rebuild is already running, the new request neither starts a second one at the same
		/// time nor waits: it leaves a request, and the running one builds once more when it is done.
		/// </summary>
		void Rebuild()
		{
			// Example: thread A is building when thread B sets the flag, fails TryEnter and
			// returns. A releases the lock, sees the flag, clears it and builds again, including
			// B's changes.
			rebuildRequested = true;
			while (rebuildRequested && Monitor.TryEnter(rebuildLock))
			{
				try
				{
					// The flag is cleared before building, so a request that arrives during this
					// build causes one more pass.
					rebuildRequested = false;
					Nodes = projectTreeProvider.CreateProjectTree(ProjectTreeType.AppExplorer, explorerOperations);
				}
				finally
				{
					Monitor.Exit(rebuildLock);
				}
			}
		}

		private void OnProjectClosed(IProject closedProject, bool modelerIsClosing)
		{
			// The project is cleared first, so cache events that arrive after the close no longer
			// rebuild the tree.
			project = null;
			SelectedElement = null;
			Nodes = Enumerable.Empty<INode>();
			ClearFilterText();
		}

		private void OnProjectOpened(IProject openedProject, bool isNewProject)
		{
			ClearFilterText();
			project = openedProject;
			Rebuild();
		}

		private void OnCacheChanged()
		{
			if (project == null)
			{
				return;
			}

			Rebuild();
		}

		protected override IEnumerable<MenuItemModel> CollectContextMenuItems(INode<object> node)
		{
			// A menu request with no node, such as a click in empty space, falls back to the first
			// root node. With no nodes at all, that is null too.
			INode<object> selectedNode = node ?? GetProjectNode();

			return base.CollectContextMenuItems(selectedNode);
		}

		private INode<object> GetProjectNode()
		{
			return Nodes.FirstOrDefault();
		}

		public IFolder GetDeepestEditableContainerForSelection()
		{
			IFolder folderOrModule = null;

			bool IsEditableFolderOrModule(ITreeItemViewModel treeGridItem)
			{
				// The local function stores the candidate in the captured variable only when it
				// qualifies.
				IFolder candidate = treeGridItem?.GetNode<object>().Object as IFolder;
				if (candidate == null || candidate.GetModule().Type != ModuleType.UserModule)
				{
					return false;
				}

				folderOrModule = candidate;
				return true;
			}

			// Walks from the selected item up through its parents and stops at the first folder or
			// module in a user module. If nothing is selected, or no such item exists, the result
			// is null.
			for (ITreeItemViewModel treeGridItem = SelectedItem; treeGridItem != null; treeGridItem = treeGridItem.Parent)
			{
				if (IsEditableFolderOrModule(treeGridItem))
				{
					break;
				}
			}

			return folderOrModule;
		}

		public void SelectElement(object element)
		{
			SelectedElement = element;
		}

		void IAppExplorerViewModel.Focus()
		{
			base.Focus();
		}

		void IAppExplorerViewModel.ExpandNodeOf(object element)
		{
			base.ExpandNodeOf(element);
		}
	}
}
