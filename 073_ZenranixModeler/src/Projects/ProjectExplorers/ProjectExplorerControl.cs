/*
 * Hosts the project tree in a dockable panel with an expand, collapse and select-active-document
 * toolbar, and turns tree events into explorer operations. Services are resolved in Init, after
 * construction. The project open, close and structure-change overrides, plus status-cache changes,
 * all funnel into Rebuild, which runs UpdateTree through the GUI-thread executor. Drag-over
 * handlers decide whether a drop is allowed, and NodeDropped then sends the payload to
 * explorerOperations or moduleHandler. Copy, paste and delete are answered from the current tree
 * selection, and selection changes are re-raised as SelectedObjectChanged for selected-object
 * consumers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Eto.Drawing;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.EditActions;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Utility.Trees.Node;
using Zenranix.Modeler.Utility.Trees.Selection;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using IGuiThreadExecutor = Zenranix.Modeler.Core.Gui.IGuiThreadExecutor;
using IContainer = System.ComponentModel.IContainer;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    /// <summary>
    /// The panel is both the edit-action handler and the selected-object provider, so the tree
    /// selection is what copy, paste, delete and selection listeners all work on.
    /// </summary>
    public class ProjectExplorerControl : ModelerDockControl, IEditActionHandler, ISelectedObjectProvider
    {
        /// <summary>
        /// The service fields below stay null until Init runs; the project handlers and edit
        /// actions dereference them, so they rely on Init having been called first.
        /// </summary>
        private ICopyPaster copyPaster;
        private IGuiThreadExecutor guiThreadExecutor;
        private IStatusCacheManager statusCacheManager;
        private IOnlineServicesManager onlineServicesManager;
        private IModuleHandler moduleHandler;
        private IExplorerOperations explorerOperations;
        private IDialogs dialogs;
        /// <summary>
        /// The open project, or null after closing; while it is null UpdateTree clears the tree and
        /// CanHandleEditAction refuses every action.
        /// </summary>
        private IProject project;
        private IContainer components;
        private Tree tree;
        private ToolStripEx toolStrip;
        private ToolStripButton btnExpandAll;
        private ToolStripButton btnCollapseAll;
        private ToolStripButton btnSelectActiveDocument;
        private ToolStripSeparator toolStripSeparator1;

        public ProjectExplorerControl()
        {
            // The buttons and tree only exist after InitializeComponent, so images, handlers and
            // the selection strategy are attached afterwards.
            InitializeComponent();
            
            btnExpandAll.Image = Icons.ExpandAll;
            btnCollapseAll.Image = Icons.CollapseAll;
            btnSelectActiveDocument.Image = Icons.FindTab;
            
            tree.SelectionChanged += OnSelectionChanged;
            // Replaces the tree's selection rules so that multi-selection is limited to draggable
            // document nodes.
            tree.SelectionStrategy = new ProjectExplorerMultiSelectStrategy(tree);
        }

        public override void Init(IDockControlContainer container)
        {
            base.Init(container);
            // Each service is looked up once from the service locator and kept in a field for
            // later calls.
            copyPaster = DIContainer.ServiceLocator.Resolve<ICopyPaster>();
            guiThreadExecutor = DIContainer.ServiceLocator.Resolve<IGuiThreadExecutor>();
            statusCacheManager = DIContainer.ServiceLocator.Resolve<IStatusCacheManager>();
            onlineServicesManager = DIContainer.ServiceLocator.Resolve<IOnlineServicesManager>();
            moduleHandler = DIContainer.ServiceLocator.Resolve<IModuleHandler>();
            explorerOperations = DIContainer.ServiceLocator.Resolve<IExplorerOperations>();
            dialogs = DIContainer.ServiceLocator.Resolve<IDialogs>();
        }

        object ISelectedObjectProvider.SelectedObject => tree.SelectedObject;

        public event Action SelectedObjectChanged;
        /// <summary>
        /// Both accessors discard the handler, so subscribers to this event are never called.
        /// </summary>
        public event Action EditCapabilitiesChanged { add { } remove { } }
        public bool SuppressEditActions => false;
        public bool SuppressFindAction => false;

        private void OnSelectionChanged(object obj)
        {
            // Raised without arguments; listeners read the new value through SelectedObject.
            SelectedObjectChanged?.Invoke();
        }

        protected override void ActiveEditorChanged(ITabbedEditor activeEditor)
        {
            // The panel follows the active editor only when this setting is on. A null editor
            // gives a null document, which SetActiveDocument ignores, so the previous selection
            // stays.
            if (ModelerGui.Instance.Settings.KeepActiveDocumentSelected)
            {
                var document = activeEditor?.Document;
                SetActiveDocument(document);
            }
        }

        public void SetActiveDocument(IDocumentObject document)
        {
            if (document != null)
            {
                SelectNode(document);
            }
        }

        public void SelectObject(object obj)
        {
            SelectNode(obj);
            // Unlike SetActiveDocument, this also gives the panel focus.
            Focus();
        }

        private void SelectNode(object obj)
        {
            // first select null to force selection
            tree.SelectedObject = null;
            tree.SelectedObject = obj;
        }

        public IEnumerable<Node> SelectedNodes => tree.SelectedNodes;

        /// <summary>
        /// First non-null module among the selected document nodes, in selection order; null when
        /// no document node is selected or none has a module.
        /// </summary>
        private IModule SelectedModule =>
            SelectedNodes
                .OfType<DocumentNode>()
                .Select(n => n.Document.GetModule())
                .Where(m => m != null)
                .FirstOrDefault();

        public void ExpandNodeOf(object obj)
        {
            tree.ExpandNodeOf(obj);
        }

        /// <summary>
        /// Walks the selected node's path and keeps the last folder whose module is editable.
        /// Example: the path Project &gt; ModuleA &gt; Folder1 &gt; Doc gives Folder1, because Doc
        /// is not an IFolder. If ModuleA is not editable, no folder qualifies and the result is
        /// null.
        /// </summary>
        public IFolder GetDeepestFolderOrModuleFromSelection()
        {
            return tree.GetSelectedNodePath()
                .Select(node => node.Object)
                .OfType<IFolder>()
                .LastOrDefault(f => f.GetModule().IsEditable);
        }

        protected override void ProjectOpened(IProject openedProject)
        {
            project = openedProject;
            Rebuild();
            // The cache subscription is only made when a cache exists; ProjectClosed removes the
            // handler unconditionally.
            if (statusCacheManager.Cache != null)
            {
                statusCacheManager.CacheChanged += Rebuild;
            }
        }

        private void Rebuild()
        {
            // Every rebuild trigger, including status-cache notifications, goes through the
            // GUI-thread executor rather than touching the tree directly.
            guiThreadExecutor.Execute(UpdateTree);
        }

        protected override void ProjectClosed(IProject closedProject)
        {
            // Clearing project first makes the following Rebuild empty the tree.
            project = null;
            Rebuild();
            statusCacheManager.CacheChanged -= Rebuild;
        }

        protected override void ProjectStructureChanged()
        {
            Rebuild();
        }

        private void UpdateTree()
        {
            if (project == null)
            {
                tree.Clear();
                return;
            }

            // The whole tree is rebuilt from the project each time; the Sprintr flag from the
            // online-services manager is passed through to the node builders.
            tree.BuildTree(ProjectNode.GetProjectTree(explorerOperations, statusCacheManager, dialogs, ProjectTreeType.ProjectExplorer, project, onlineServicesManager.IsSprintrProject(project)));
        }

        private void ExpandAllClicked(object sender, EventArgs e)
        {
            tree.ExpandAll();
        }

        private void CollapseAllClicked(object sender, EventArgs e)
        {
            tree.CollapseAll();
        }

        private void NodeActivated(Node node)
        {
            // The activated node argument is ignored; every selected explorer node is activated
            // instead. ToList copies the selection first, so the loop is unaffected if an
            // activation changes the selection.
            foreach (ProjectExplorerNode projectExplorerNode in SelectedNodes.ToList().OfType<ProjectExplorerNode>())
            {
                projectExplorerNode.NodeActivated();
            }
        }

        private void RenameKeyPressed()
        {
            // Rename works on exactly one selected node; with zero or several selected nodes it
            // does nothing.
            if (SelectedNodes.Count() != 1)
                return;

            ((ProjectExplorerNode)SelectedNodes.Single())?.Rename();
        }

        private bool NodeDragOver(Node targetNode, NodePosition position, IDataObject data, bool copy)
        {
            // A node without a drop target yields null, and every handler below then returns
            // false, so the drop is refused.
            var target = ((ProjectExplorerNode)targetNode).GetDropTarget();
            // Anything dropped onto the project's system module is refused before the payload is
            // inspected.
            if (target != null && target.GetModule() == target.GetProject().GetSystemModule())
            {
                return false;
            }

            // The handlers are tried in turn and the first that accepts wins; each one returns
            // false for payloads of other types.
            if (HandleNamedDocumentDragOver(data, position, copy, target))
            {
                return true;
            }

            if (HandleFolderDragOver(data, position, copy, target))
            {
                return true;
            }

            if (HandleModuleDragOver(data, position, target))
            {
                return true;
            }

            if (HandleMultiSelectDragOver(data, position, target))
            {
                return true;
            }

            return false;
        }

        private static bool HandleMultiSelectDragOver(IDataObject data, NodePosition position, IFolder target)
        {
            // Any list payload is accepted inside a folder here; NodeDropped later acts on it only
            // if every item is a named document.
            var multiSelectData = DragDropUtil.GetModelerData<List<object>>(data);
            return multiSelectData != null
                && target != null
                && position == NodePosition.Inside;
        }

        private static bool HandleModuleDragOver(IDataObject data, NodePosition position, IFolder target)
        {
            var moduleData = DragDropUtil.GetModelerData<Module>(data);
            if (moduleData == null)
            {
                return false;
            }
            if (position == NodePosition.Inside)
            {
                return false;
            }
            // Accepts only above or below a real Module that is not from the app store. A null
            // target or a non-module folder gives true through the ?? operator and so false
            // overall; a module with FromAppStore true also gives false.
            return !((target as Module)?.FromAppStore ?? true);
        }

        private static bool HandleFolderDragOver(IDataObject data, NodePosition position, bool copy, IFolder target)
        {
            // A folder may only be moved inside a folder. Copying is refused, as is moving into
            // its current container or into a unit it contains. Example: dragging folder A onto
            // its subfolder A/B finds B through ContainsUnit and refuses.
            var folderData = DragDropUtil.GetModelerData<Folder>(data);
            if (folderData != null)
            {
                if (position == NodePosition.Inside && target != null)
                {
                    if (copy)
                    {
                        return false;
                    }
                    if (folderData.Container == target)
                    {
                        return false;
                    }
                    return !folderData.ContainsUnit(target);
                }
            }

            return false;
        }

        private static bool HandleNamedDocumentDragOver(IDataObject data, NodePosition position, bool copy, IFolder target)
        {
            // Copying a document into any folder, including its own, is allowed; a move is refused
            // only when the target is its current container.
            var namedDocument = DragDropUtil.GetModelerData<NamedDocument>(data);
            if (namedDocument != null)
            {
                if (position == NodePosition.Inside && target != null)
                {
                    if (copy)
                    {
                        return true;
                    }

                    return namedDocument.Container != target;
                }
            }

            return false;
        }

        private void NodeDropped(Node targetNode, NodePosition position, IDataObject data, bool copy)
        {
            var target = ((ProjectExplorerNode)targetNode).GetDropTarget();
            // The untyped lookup returns whatever modeler payload the drag carries, and its type
            // is checked below.
            var dataObject = DragDropUtil.GetModelerData(data);
            if (dataObject == null)
            {
                return;
            }

            // A list is handled as a batch only when every item is a named document and the drop
            // is inside a folder; any other list falls through both branches and nothing happens.
            if (dataObject is List<object> tocopy &&
                tocopy.All(o => o is INamedDocument) &&
                position == NodePosition.Inside)
            {
                HandleDropItems(copy, target, tocopy.OfType<INamedDocument>());
            }
            else if (!(dataObject is List<object>))
            {
                HandleDropItem(position, copy, target, dataObject);
            }
        }

        /// <summary>
        /// A copy duplicates the batch into the target; otherwise the documents are moved there.
        /// </summary>
        private void HandleDropItems(bool copy, IFolder target, IEnumerable<INamedDocument> namedDocuments)
        {
            if (copy)
            {
                explorerOperations.DuplicateDocuments(namedDocuments, target);
            }
            else
            {
                explorerOperations.MoveDocuments(namedDocuments, target);
            }
        }

        private void HandleDropItem(NodePosition position, bool copy, IFolder target, object dataObject)
        {
            switch (dataObject)
            {
                // A single document is only handled when dropped inside. A copy is duplicated and
                // opened, and a move uses the same MoveDocuments call as a batch.
                case INamedDocument document when position == NodePosition.Inside:
                    if (copy)
                    {
                        explorerOperations.DuplicateDocumentAndOpen(document, target);
                    }
                    else
                    {
                        explorerOperations.MoveDocuments(new[] { document }, target);
                    }
                    break;
                // Folders are moved into the target whatever the drop position; NodeDragOver
                // accepts folders only for an Inside drop.
                case IConcreteFolder folder:
                    explorerOperations.MoveFolder(folder, target);
                    break;
                case Module module:
                    // insertBefore is true only for a Below drop; every other position passes
                    // false.
                    var insertBefore = position == NodePosition.Below;
                    moduleHandler.MoveModule(project, module, (Module)target, insertBefore);
                    break;
            }
        }

        private void ContextMenuOpening(IEnumerable<Node> nodes, IList<MenuItemModel> items)
        {
            // The sequence is materialised once so it is not enumerated twice.
            var nodesList = nodes.ToList();
            // With a selection, only the first node supplies the menu items; an empty selection
            // shows the project-level menu.
            if (nodesList.Any())
            {
                ((ProjectExplorerNode)nodesList.First()).CollectContextMenuItems(items);
            }
            else
            {
                ProjectNode.StaticContextMenuOpening(explorerOperations, statusCacheManager, dialogs, this, project, items, onlineServicesManager.IsSprintrProject(project));
            }
        }

        private void SelectActiveDocumentClicked(object sender, EventArgs e)
        {
            // Selects the active document whatever the keep-selected setting is; with no active
            // document nothing changes.
            SetActiveDocument(ModelerGui.Instance.GetActiveDocument());
        }

        public bool CanHandleEditAction(EditAction editAction)
        {
            // With no project open every edit action is refused.
            if (project == null)
            {
                return false;
            }
            // Paste is allowed when the copy-paster accepts the deepest editable folder, which is
            // null if no such folder is on the selected path.
            if (editAction == EditAction.Paste && copyPaster.CanPaste(GetDeepestFolderOrModuleFromSelection()))
            {
                return true;
            }
            if (editAction == EditAction.Copy && SelectedNodes.Any(n => n is NamedDocumentNode || n is FolderNode))
            {
                return true;
            }
            if (editAction == EditAction.Delete)
            {
                // Delete is allowed only when every selected explorer node can be deleted; with
                // nothing selected, All is vacuously true.
                return SelectedNodes.OfType<ProjectExplorerNode>().All(n => n.CanDelete());
            }

            return false;
        }

        public void HandleEditAction(EditAction editAction)
        {
            // Named-document nodes are collected up front because both Copy and Delete give
            // documents priority over folders and modules.
            var selectedDocumentNodes = SelectedNodes.OfType<NamedDocumentNode>().ToList();
            var selectedDocuments = selectedDocumentNodes.Select(d => d.Document as INamedDocument).ToList();
            
            switch (editAction)
            {
                case EditAction.Paste:
                    {
                        // The folder is computed again here rather than reused from
                        // CanHandleEditAction; after pasting, its node is expanded so the pasted
                        // items show.
                        var folder = GetDeepestFolderOrModuleFromSelection();
                        if (copyPaster.CanPaste(folder))
                        {
                            copyPaster.Paste(folder);
                            ExpandNodeOf(folder);
                        }
                        break;
                    }
                case EditAction.Copy:
                    {
                        // Only the first concrete folder is copied, and only when no document is
                        // selected.
                        var folderNode = SelectedNodes.OfType<FolderNode>().FirstOrDefault(n => n.Unit is IConcreteFolder);
                        if (selectedDocuments.Any())
                        {
                            explorerOperations.CopyDocuments(selectedDocuments);
                        }
                        else if (folderNode != null)
                        {
                            explorerOperations.CopyFolder((IConcreteFolder)folderNode.Unit);
                        }
                        break;
                    }
                case EditAction.Delete:
                    {
                        // Deletion order of precedence: selected documents, else the first module
                        // node, else the first concrete folder; only one module or folder is
                        // deleted per action.
                        var module = SelectedNodes.OfType<ModuleNode>().FirstOrDefault(n => n.Unit is IModule);
                        var folder = SelectedNodes.OfType<FolderNode>().FirstOrDefault(n => n.Unit is IConcreteFolder);

                        if (selectedDocuments.Any())
                        {
                            explorerOperations.DeleteDocuments(selectedDocuments);
                        }
                        else if (module != null)
                        {
                            explorerOperations.DeleteModule((IModule)module.Unit);
                        }
                        else if (folder != null)
                        {
                            explorerOperations.DeleteFolder((IConcreteFolder)folder.Unit);
                        }
                        break;
                    }
            }
        }

        public string GetUndoDescription()
        {
            return "";
        }

        public string GetRedoDescription()
        {
            return "";
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            tree = new Tree();
            toolStrip = new ToolStripEx();
            btnExpandAll = new System.Windows.Forms.ToolStripButton();
            btnCollapseAll = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            btnSelectActiveDocument = new System.Windows.Forms.ToolStripButton();
            toolStrip.SuspendLayout();
            SuspendLayout();
            // 
            // tree
            // 
            tree.AllowDrop = true;
            tree.Dock = System.Windows.Forms.DockStyle.Fill;
            tree.Location = new System.Drawing.Point(0, 29);
            tree.Name = "tree";
            tree.RootIsSorted = false;
            tree.ShowExpandCollapseButtons = false;
            tree.ShowFilter = false;
            tree.Size = new System.Drawing.Size(256, 483);
            tree.TabIndex = 1;
            tree.NodeActivated += NodeActivated;
            tree.RenamePressed += RenameKeyPressed;
            tree.NodeDragOver += NodeDragOver;
            tree.NodeDragDrop += NodeDropped;
            tree.ContextMenuOpening += ContextMenuOpening;
            // 
            // toolStrip
            // 
            toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            btnExpandAll,
            btnCollapseAll,
            toolStripSeparator1,
            btnSelectActiveDocument});
            toolStrip.Location = new System.Drawing.Point(0, 0);
            toolStrip.Name = "toolStrip";
            toolStrip.Size = new System.Drawing.Size(256, 29);
            toolStrip.TabIndex = 0;
            toolStrip.Text = "toolStrip";
            // 
            // btnExpandAll
            // 
            btnExpandAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;

            btnExpandAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnExpandAll.Margin = new System.Windows.Forms.Padding(10, 1, 0, 2);
            btnExpandAll.Name = "btnExpandAll";
            btnExpandAll.Size = new System.Drawing.Size(24, 24);
            btnExpandAll.Text = "Expand All";
            btnExpandAll.Click += ExpandAllClicked;
            // 
            // btnCollapseAll
            // 
            btnCollapseAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            
            btnCollapseAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnCollapseAll.Name = "btnCollapseAll";
            btnCollapseAll.Size = new System.Drawing.Size(24, 24);
            btnCollapseAll.Text = "Collapse All";
            btnCollapseAll.Click += CollapseAllClicked;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            toolStripSeparator1.Visible = false;
            // 
            // btnSelectActiveDocument
            // 
            btnSelectActiveDocument.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            btnSelectActiveDocument.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            
            btnSelectActiveDocument.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnSelectActiveDocument.Name = "btnSelectActiveDocument";
            btnSelectActiveDocument.Size = new System.Drawing.Size(24, 24);
            btnSelectActiveDocument.Text = "Select Active Document";
            btnSelectActiveDocument.Click += SelectActiveDocumentClicked;
            // 
            // ProjectExplorerControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            Controls.Add(tree);
            Controls.Add(toolStrip);
            Name = "ProjectExplorerControl";
            Size = new System.Drawing.Size(256, 512);
            toolStrip.ResumeLayout(false);
            toolStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        protected override void Dispose( bool disposing )
        {
            // Disposes the designer-owned components before the base control.
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
    }
}
