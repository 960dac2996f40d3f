/*
 * Hosts the project tree tool window: it builds a tree over the view model, wires up drag and
 * drop, and forwards the view model's selection as the selected object. When the
 * keep-active-document-selected setting is on, active-document changes and project opening move
 * the tree selection to that document. Updates from document changes are serialized with a
 * one-slot semaphore and a per-call cancellation flag, so a newer change stops an older one from
 * selecting a stale document. Paste, copy and delete are checked against the current selection and
 * passed on to the copy-paster or the explorer operations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.ContextRelated;
using Zenranix.Modeler.Controls.DragDrop;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.ToolWindows.Nodes;
using Zenranix.Modeler.Core.View.ToolWindows.Nodes.ModuleNode;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Profiling;
using Zenranix.Modeler.Utility.Threading;
using Eto.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	/// <summary>
	/// This is the window where all documents are visualized in a treeview.
	/// </summary>
	class ProjectExplorer : ToolWindowControl, IEditActionHandler, ISelectedObjectProvider
	{
		public event Action SelectedObjectChanged;

		/// <summary>
		/// Add and remove do nothing, so handlers attached to this event are never called.
		/// </summary>
		public event Action EditCapabilitiesChanged
		{
			add { }
			remove { }
		}

		public bool SuppressEditActions => false;

		public bool SuppressFindAction => false;

		/// <summary>
		/// A flag shared between one active-document update and the next: the newer update sets it
		/// on the older one, and the older one then skips its selection.
		/// </summary>
		private class UpdateCancellationContext
		{
			public bool IsCancellationRequested { get; set; }
		}


		/// <summary>
		/// Assumes Content is still the tree set in the constructor; the cast fails if Content is
		/// replaced by another control.
		/// </summary>
		[NotNull]
		internal Tree<object, IconsAndLabelTreeItemViewModel> Tree => (Tree<object, IconsAndLabelTreeItemViewModel>)Content;

		private readonly ProjectExplorerViewModel viewModel;
		private readonly IDocumentManager documentManager;
		private readonly IModelerSettingsManager modelerSettingsManager;
		private readonly IExplorerOperations explorerOperations;
		private readonly IProjectManager projectManager;
		private readonly IDragDropHelper dragDropHelper;
		private readonly ICopyPaster copyPaster;
		private readonly IGuiThreadExecutor guiThreadExecutor;

		readonly Tree<object, IconsAndLabelTreeItemViewModel> tree;
		/// <summary>
		/// The context of the latest update; it is read and replaced only inside the semaphore.
		/// </summary>
		private UpdateCancellationContext activeUpdateCancellationContext;
		/// <summary>
		/// With an initial count of one, this acts as an async mutex for the update steps.
		/// </summary>
		private readonly SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1);

		public ProjectExplorer([NotNull]ProjectExplorerViewModel viewModel, IDocumentManager documentManager, IModelerSettingsManager modelerSettingsManager,
			IExplorerOperations explorerOperations, IProjectManager projectManager,
			IDragDropHelper dragDropHelper, ICopyPaster copyPaster,
			IGuiThreadExecutor guiThreadExecutor)
		{
			this.viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
			this.documentManager = documentManager;
			this.modelerSettingsManager = modelerSettingsManager;
			this.explorerOperations = explorerOperations;
			this.projectManager = projectManager;
			this.dragDropHelper = dragDropHelper;
			this.copyPaster = copyPaster;
			this.guiThreadExecutor = guiThreadExecutor;

			var label = new IconsAndLabelTreeColumn();
			tree = new Tree<object, IconsAndLabelTreeItemViewModel>(viewModel, label);
			tree.ToolBar?.AddButton(EtoIcons.FindTab, ShowActiveDocument, null, "Select Active Document");

			viewModel.Activated += OnActivated;
			viewModel.SelectionChanged += (_, _) => RaiseSelectedObjectChanged();
			// The handler awaits inside an async lambda, so the event returns to its raiser at the
			// first await and does not wait for the selection to finish.
			documentManager.ActiveDocumentChanged += async (document) => await OnActiveDocumentChanged(document).ConfigureAwait(false);
			projectManager.ProjectOpened += (_, _) => OnProjectOpened();
			projectManager.ProjectClosed += (_, _) => OnProjectClosed();
			Content = tree;

			EnableDragDrop();
		}

		/// <summary>
		/// Return the item that is selected in the app explorer
		/// </summary>
		object ISelectedObjectProvider.SelectedObject => viewModel.SelectedElement;

		private void RaiseSelectedObjectChanged()
		{
			SelectedObjectChanged?.Invoke();
		}

		private void EnableDragDrop()
		{
			ProjectExplorerDragDropHandler.Init(this, viewModel, explorerOperations, projectManager, dragDropHelper);
		}

		private async Task OnActiveDocumentChanged(IDocumentBase document)
		{
			if (!modelerSettingsManager.Settings.KeepActiveDocumentSelected)
			{
				return;
			}

			// Each call gets its own flag. If changes A and B arrive quickly and B installs its
			// context before A's deferred selection runs, A's flag is already set and only B's
			// document is selected.
			var context = new UpdateCancellationContext();

			// Set cancellation context within semaphore to guarantee that no other task is holding the semaphore
			await WithinSemaphore(() =>
			{
				// Cancel previous call
				if (activeUpdateCancellationContext != null)
				{
					activeUpdateCancellationContext.IsCancellationRequested = true;
				}

				activeUpdateCancellationContext = context;
			});

			// The deferred selection is queued on the GUI thread. Its semaphore wait starts there
			// but is not awaited, so the GUI call returns at once.
			await guiThreadExecutor.ExecuteAsyncAsTask(() =>
			{
				// Fire and forget to prevent hanging UI because of OnDocumentFileSaved.
				// However awaiting the task will cause locks, do not await.
				Zenranix.Modeler.Utility.Threading.TaskUtil.FireAndForget(
					WithinSemaphore(() =>
					{
						// Only show document when cancellation is not requested, meaning UI is still showing a document that is not outdated
						if (!context.IsCancellationRequested)
						{
							ShowDocument(document);
						}
					}));
			}, alwaysActivate: true).ConfigureAwait(false);
		}

		private void OnProjectOpened()
		{
			if (modelerSettingsManager.Settings.KeepActiveDocumentSelected)
			{
				ShowActiveDocument();
			}
		}

		private void OnProjectClosed()
		{
			tree.Cleanup();
		}

		private void ShowActiveDocument()
		{
			using (PerformanceLogger.Measure(PerformanceLogger.Operation.ProjectExplorerShowActiveDocument, "Selecting an active document in the App Explorer"))
			{
				ShowDocument(documentManager.GetActiveDocument());
				Tree.FocusSelection();
			}
		}

		/// <summary>
		/// Sets the selection first, then asks the view model to bring it into view; the order
		/// matters because ShowSelection reveals whatever is selected at that moment.
		/// </summary>
		private void ShowDocument(IDocumentBase document)
		{
			viewModel.SelectedElement = document;
			viewModel.ShowSelection();
		}

		/// <summary>
		/// Only explorer nodes in the batch are activated; any other node type is skipped.
		/// </summary>
		private static void OnActivated(IEnumerable<INode<object>> nodes)
		{
			nodes.OfType<IProjectExplorerNode>().ToList().ForEach(node => node.ActivateNode());
		}

		#region Handling of copy, cut, paste, delete commands

		/// <summary>
		/// Each read creates a new command bound to the handle and can-handle methods below.
		/// </summary>
		public ICommand HandleEditCommand => new RelayCommand<EditAction>(HandleEditAction, CanHandleEditAction);

		/// <summary>
		/// Every action is disabled when no project is open. Copy needs at least one named document
		/// or folder node, Delete needs every selected explorer node to be deletable (which is true
		/// for an empty selection), Paste depends on the deepest editable container, and any other
		/// action gives false.
		/// </summary>
		public bool CanHandleEditAction(EditAction editAction)
		{
			if (projectManager.Project == null)
			{
				return false;
			}

			switch (editAction)
			{
				case EditAction.Paste:
					return copyPaster.CanPaste(viewModel.GetDeepestEditableContainerForSelection());
				case EditAction.Copy:
					return viewModel.SelectedNodes.Any(n => n is NamedDocumentNode || n is FolderNode);
				case EditAction.Delete:
					return viewModel.SelectedNodes.OfType<ProjectExplorerNode>().All(n => n.CanDelete());
				default:
					return false;
			}
		}

		/// <summary>
		/// Selected documents take precedence. With any named document selected, Copy and Delete
		/// act only on the documents and ignore selected folders or modules. Otherwise only the
		/// first matching module or folder node is used, so deleting two selected folders removes
		/// just the first.
		/// </summary>
		public void HandleEditAction(EditAction editAction)
		{
			var documents = viewModel.SelectedDocuments.OfType<INamedDocument>().ToList();
			var nodes = viewModel.SelectedNodes.ToList();
			switch (editAction)
			{
				case EditAction.Paste:
					var container = viewModel.GetDeepestEditableContainerForSelection();
					// Paste is skipped silently when the container cannot accept it; after a
					// paste, the container's node is expanded so the new items are visible.
					if (copyPaster.CanPaste(container))
					{
						copyPaster.Paste(container);
						viewModel.ExpandNodeOf(container);
					}
					break;

				case EditAction.Copy:
					var folderCopyNode = nodes
						.OfType<FolderNode>()
						.FirstOrDefault(n => n.Unit is IConcreteFolder);
					if (documents.Any())
					{
						explorerOperations.CopyDocuments(documents);
					}
					else if (folderCopyNode != null)
					{
						explorerOperations.CopyFolder(folderCopyNode.Unit as IConcreteFolder);
					}
					break;
				
				case EditAction.Delete:
					// Modules are checked before folders, so if both are selected, only the module
					// is deleted.
					var moduleDeleteNode = nodes
						.OfType<ModuleNode.ModuleNode>()
						.FirstOrDefault(n => n.Unit is IModule);
					var folderDeleteNode = nodes
						.OfType<FolderNode>()
						.FirstOrDefault(n => n.Unit is IConcreteFolder);
					if (documents.Any())
					{
						explorerOperations.DeleteDocuments(documents);
					}
					else if (moduleDeleteNode != null )
					{
						explorerOperations.DeleteModule(moduleDeleteNode.Unit as IModule);
					}
					else if (folderDeleteNode != null)
					{
						explorerOperations.DeleteFolder(folderDeleteNode.Unit as IConcreteFolder);
					}
					break;
			}
		}


		public LocalizableString GetUndoDescription()
		{
			return LocalizableString.Empty;
		}

		public LocalizableString GetRedoDescription()
		{
			return LocalizableString.Empty;
		}

		/// <summary>
		/// Runs the action while holding the single semaphore slot; releasing in finally keeps an
		/// exception from the action from blocking later updates.
		/// </summary>
		private async Task WithinSemaphore(Action action)
		{
			try
			{
				await semaphoreSlim.WaitAsync();
				action();
			}
			finally
			{
				semaphoreSlim.Release();
			}
		}

		#endregion
	}
}
