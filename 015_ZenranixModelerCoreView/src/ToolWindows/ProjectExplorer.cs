/*
 * Project explorer tool window: shows the project tree bound to ProjectExplorerViewModel and turns
 * its selection into the selected object and into copy, paste and delete actions. The constructor
 * wires the tree, a toolbar button that jumps to the active document, node activation, selection
 * notifications, following of the active document, and drag and drop. CanHandleEditAction requires
 * an open project before enabling any action. HandleEditAction acts on the selected documents
 * first, and otherwise on the first matching module or folder node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.EditActions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;
using Eto.Drawing;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Core.View.ToolWindows.Nodes.ModuleNode;


namespace Zenranix.Modeler.Core.View.ToolWindows
{
    internal class ProjectExplorer : ToolWindowControl, IEditActionHandler, ISelectedObjectProvider
    {
        private readonly ProjectExplorerViewModel viewModel;
        private readonly IDocumentManager documentManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IExplorerOperations explorerOperations;
        private readonly IProjectManager projectManager;
        private readonly IDragDropHelper dragDropHelper;
        private readonly ICopyPaster copyPaster;

        public ProjectExplorer(
            [NotNull] ProjectExplorerViewModel viewModel,
            IDocumentManager documentManager,
            IModelerSettingsManager modelerSettingsManager,
            IExplorerOperations explorerOperations,
            IProjectManager projectManager,
            IDragDropHelper dragDropHelper,
            ICopyPaster copyPaster)
        {
            // Only the view model is checked for null; the tree is built on it immediately below.
            this.viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            this.documentManager = documentManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.explorerOperations = explorerOperations;
            this.projectManager = projectManager;
            this.dragDropHelper = dragDropHelper;
            this.copyPaster = copyPaster;

            var tree = new Tree<object>(viewModel);
            // When the tree has no toolbar the button is not added.
            tree.ToolBar?.AddButton(EtoIcons.FindTab, ShowActiveDocument, toolTip: "Select Active Document");

            viewModel.Activated += OnActivated;

            viewModel.SelectionChanged += (sender, nodes) => RaiseSelectedObjectChanged();
            documentManager.ActiveDocumentChanged += OnActiveDocumentChanged;
            Content = tree;

            EnableDragDrop();
        }

        #region ISelectedObjectProvider
        object ISelectedObjectProvider.SelectedObject
        {
            get { return viewModel.SelectedElement; }
        }

        public event Action SelectedObjectChanged;
        /// <summary>
        /// This notification is never raised; subscriptions are discarded.
        /// </summary>
        public event Action EditCapabilitiesChanged { add { } remove { } }
        public bool SuppressEditActions => false;
        public bool SuppressFindAction => false;
  
        private void RaiseSelectedObjectChanged()
        {
            SelectedObjectChanged?.Invoke();
        }
        #endregion
        #region Properties
        /// <summary>
        /// Content is set to the tree in the constructor, so the cast holds as long as Content is
        /// not replaced.
        /// </summary>
        [NotNull]
        internal Tree<object> Tree => (Tree<object>)Content;
        #endregion
        #region Initialisation
        private void EnableDragDrop()
        {
            ProjectExplorerDragDropHandler.Init(this, viewModel, explorerOperations, projectManager, dragDropHelper);
        }
        #endregion
        private void OnActiveDocumentChanged(IDocumentBase document)
        {
            // Following the active document is optional and depends on the
            // KeepActiveDocumentSelected setting.
            if (modelerSettingsManager.Settings.KeepActiveDocumentSelected)
                ShowDocument(document);
        }
        private void ShowActiveDocument()
        {
            ShowDocument(documentManager.GetActiveDocument());
            // Unlike automatic following, the toolbar button also moves keyboard focus to the
            // selection.
            Tree.FocusSelection();
        }

        /// <summary>
        /// A null document keeps the current selection but still asks the view model to show it.
        /// </summary>
        private void ShowDocument(IDocumentBase document)
        {
            if (document != null)
                viewModel.SelectedElement = document;
            viewModel.ShowSelection();
        }

        private static void OnActivated(IEnumerable<INode<object>> nodes)
        {
            // Only ProjectExplorerNode items are activated; other node types are ignored.
            nodes.OfType<ProjectExplorerNode>().ToList().ForEach(node => node.ActivateNode());
        }
        #region IEditActionHandler

        /// <summary>
        /// A new command is created on each read, bound to the two methods below.
        /// </summary>
        public ICommand HandleEditCommand => new RelayCommand<EditAction>(HandleEditAction, CanHandleEditAction);
        
        public bool CanHandleEditAction(EditAction editAction)
        {
            // Nothing is editable without an open project.
            if (projectManager.Project == null)
                return false;
            switch (editAction)
            {
                case EditAction.Paste:
                    if (copyPaster.CanPaste(viewModel.GetDeepestEditableContainerForSelection()))
                        return true;
                    break;
                case EditAction.Copy:
                    if (viewModel.SelectedNodes.Any(n => n is NamedDocumentNode || n is FolderNode))
                        return true;
                    break;
                case EditAction.Delete:
                    // All is true for an empty sequence, so Delete is also allowed when no
                    // selected node is a ProjectExplorerNode.
                    if (viewModel.SelectedNodes.OfType<ProjectExplorerNode>().All(n => n.CanDelete()))
                        return true;
                    break;
            }
            return false;
        }

        public void HandleEditAction(EditAction editAction)
        {
            // The selection is copied into lists once, so every case works on the same snapshot.
            var namedDocuments = viewModel.SelectedDocuments.OfType<INamedDocument>().ToList();
            var selectedNodes = viewModel.SelectedNodes.ToList();

            switch (editAction)
            {
                case EditAction.Paste:
                    var containerForPaste = viewModel.GetDeepestEditableContainerForSelection();
                    // Paste checks CanPaste again, then expands the container's node so the pasted
                    // items are visible.
                    if (copyPaster.CanPaste(containerForPaste))
                    {
                        copyPaster.Paste(containerForPaste);
                        viewModel.ExpandNodeOf(containerForPaste);
                    }
                    break;
                case EditAction.Copy:
                    // Selected documents take priority over folders; of the folders, only the
                    // first concrete one among the selected nodes is copied.
                    var folderNode = selectedNodes.OfType<FolderNode>().FirstOrDefault(n => n.Unit is IConcreteFolder);
                    if (namedDocuments.Any())
                        explorerOperations.CopyDocuments(namedDocuments);
                    else if (folderNode != null)
                        explorerOperations.CopyFolder(folderNode.Unit as IConcreteFolder);
                    break;
                case EditAction.Delete:
                    var moduleNode = selectedNodes.OfType<ModuleNode>().FirstOrDefault(n => n.Unit is IModule);
                    var folderNode2 = selectedNodes.OfType<FolderNode>().FirstOrDefault(n => n.Unit is IConcreteFolder);
                    // Priority is documents, then the first module, then the first concrete
                    // folder; one call deletes only one kind.
                    if (namedDocuments.Any())
                        explorerOperations.DeleteDocuments(namedDocuments);
                    else if (moduleNode != null)
                        explorerOperations.DeleteModule(moduleNode.Unit as IModule);
                    else if (folderNode2 != null)
                        explorerOperations.DeleteFolder(folderNode2.Unit as IConcreteFolder);
                    break;
            }
        }

        public string GetUndoDescription()
        {
            return ""; // not supported
        }

        public string GetRedoDescription()
        {
            return ""; // not supported
        }
        #endregion
    }
}
