/*
 * Runs drag and drop in the project explorer tree: it reorders top-level modules, and it moves or
 * copies documents and folders into folders of user modules. Init builds a handler and enables it,
 * which hooks the tree's drag start, drag-over and drop events. At drag start the current order of
 * non-marketplace modules is saved in a linked list. The drag-over handler reads that list to find
 * the dragged module's neighbours and decides the allowed effect and drop position. The drop
 * handler passes the dropped objects to the explorer operations, and both handlers use the same
 * modifier-key rule for copy versus move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.DragDrop;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Controls.Tree.Views;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    internal class ProjectExplorerDragDropHandler : TreeDragDropHandler<object, IconsAndLabelTreeItemViewModel>
    {
        private readonly ProjectExplorer projectExplorer;
        private readonly ProjectExplorerViewModel viewModel;
        private readonly IExplorerOperations explorerOperations;
        private readonly IProjectManager projectManager;
        private readonly IDragDropHelper dragDropHelper;
        /// <summary>
        /// Saved module order, in SortIndex order, replaced at every drag start. It starts empty,
        /// so a drag-over with no drag start before it finds no neighbours.
        /// </summary>
        private LinkedList<IModule> userModules = new();

        /// <summary>
        /// The constructor is private, so handlers come only from Init, which enables them at once;
        /// every argument must be non-null or it throws.
        /// </summary>
        private ProjectExplorerDragDropHandler([NotNull] ProjectExplorer projectExplorer, [NotNull] ProjectExplorerViewModel viewModel, [NotNull] IExplorerOperations explorerOperations, [NotNull] IProjectManager projectManager, [NotNull] IDragDropHelper dragDropHelper)
            : base(projectExplorer.Tree)
        {
            this.projectExplorer = projectExplorer ?? throw new ArgumentNullException(nameof(projectExplorer));
            this.viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            this.explorerOperations = explorerOperations ?? throw new ArgumentNullException(nameof(explorerOperations));
            this.projectManager = projectManager ?? throw new ArgumentNullException(nameof(projectManager));
            this.dragDropHelper = dragDropHelper ?? throw new ArgumentNullException(nameof(dragDropHelper));
        }

        public static void Init([NotNull] ProjectExplorer projectExplorer, [NotNull] ProjectExplorerViewModel viewModel, [NotNull] IExplorerOperations explorerOperations, [NotNull] IProjectManager projectManager, [NotNull] IDragDropHelper dragDropHelper)
        {
            new ProjectExplorerDragDropHandler(projectExplorer, viewModel, explorerOperations, projectManager, dragDropHelper).Enable();
        }

        public override void Enable()
        {
            // A second Enable call returns here, so one handler never subscribes to the tree
            // events twice.
            if (IsEnabled)
            {
                return;
            }

            base.Enable();

            projectExplorer.Tree.BeginDragDrop += OnBeginDragDrop;
            projectExplorer.Tree.DragOver += SetDragEffects;
            projectExplorer.Tree.DragDrop += OnDrop;
        }

        private void OnBeginDragDrop(object sender, TreeMouseEventArgs<object, IconsAndLabelTreeItemViewModel> e)
        {
            // The list is taken before the drag begins, so the neighbour checks during drag-over
            // compare against the order the user started from.
            userModules = new LinkedList<IModule>(GetUserModules());

            IEnumerable<object> dragObjects = viewModel.SelectedNodes.Select(n => n.Object);
            // The dragged data is the object behind each selected node, offered with all effects,
            // and the event is marked handled.
            dragDropHelper.StartDragDrop(projectExplorer, dragObjects, DragEffects.All);
            e.Handled = true;
        }

        private IEnumerable<IModule> GetUserModules()
        {
            // Only root nodes are read, so modules are looked for at the top level. Marketplace
            // modules are dropped and the rest are sorted, so SortIndex 3, 1, 2 gives the order 1,
            // 2, 3.
            return viewModel.Nodes.Select(n => n.Object).OfType<IModule>().Where(m => m.Type != ModuleType.MarketplaceModule).OrderBy(m => m.SortIndex);
        }

        protected override void ExpandItemAfterTimeout(object sender, TreeDragEventArgs<object, IconsAndLabelTreeItemViewModel> e)
        {
            // When any dragged item is a Module, hovering never auto-expands a node; every other
            // drag falls back to the base timeout behaviour.
            if (dragDropHelper.GetAll<Module>(e.Data).Any())
            {
                return; // No need to expand the node again because a module can be dragged to top
            }

            base.ExpandItemAfterTimeout(sender, e);
        }

        private void SetDragEffects(object sender, TreeDragEventArgs<object, IconsAndLabelTreeItemViewModel> e)
        {
            // With no node under the pointer, the effects stay as the event supplied them.
            if (e.TargetNode == null)
            {
                return;
            }

            bool isCopying = IsCopying(e.Modifiers);

            // A drag counts as a module reorder only when this single element is an IModule.
            object dragElement = dragDropHelper.GetSingle<object>(e.Data);

            if (dragElement is IModule draggedModule) // Reorder modules
            {
                // Modules can only be moved, never copied.
                if (isCopying)
                {
                    return;
                }

                if (e.TargetNode.Object is not IModule targetModule)
                {
                    return;
                }

                // If the dragged module isn't in the saved list, the node is null and both
                // neighbours stay null. Then every other user module is unmovable and so a valid
                // target.
                LinkedListNode<IModule> draggedModuleNode = userModules.Find(draggedModule);
                IModule previousModule = draggedModuleNode?.Previous?.Value;
                IModule nextModule = draggedModuleNode?.Next?.Value;

                // Holds every saved module except the dragged one and its two direct neighbours;
                // dropping on any of these, on either side, changes the order.
                IEnumerable<IModule> unmovableModules = userModules.Where(m => m != draggedModule && m != previousModule && m != nextModule);

                // A move is allowed when the target is neither the dragged module nor from the app
                // store, and one case holds (&& binds before ||). The cases are: after a
                // marketplace module when the dragged one isn't first; before its previous
                // neighbour; after its next neighbour; any side of a farther module. Example with
                // order A, B, C and B dragged: Before A or After C is a move. After A or Before C
                // is refused because the order would not change.
                if (targetModule != draggedModule && !targetModule.FromAppStore &&
                    ((targetModule.Type == ModuleType.MarketplaceModule && e.DragInfo.Position == GridDragPosition.After && previousModule != null) ||
                    targetModule == previousModule && e.DragInfo.Position == GridDragPosition.Before ||
                    targetModule == nextModule && e.DragInfo.Position == GridDragPosition.After ||
                    unmovableModules.Contains(targetModule)))
                {
                    // Reorders drop between rows, never onto a module.
                    e.DragInfo.RestrictToInsert();
                    e.Effects = DragEffects.Move;
                }
            }
            else
            {
                // Documents and folders are dropped onto a node, never between rows.
                e.DragInfo.RestrictToOver();

                // From here this variable holds the target node's object, not the dragged element.
                dragElement = e.TargetNode?.Object;

                // The target may be a folder or a module, since both are IFolder.
                if (dragElement is not IFolder targetFolderOrModule)
                {
                    return;
                }

                if (targetFolderOrModule.GetModule().Type != ModuleType.UserModule)
                {
                    return;
                }

                List<INamedDocument> dragDocuments = dragDropHelper.GetAll<INamedDocument>(e.Data).ToList();
                List<IConcreteFolder> dragFolders = dragDropHelper.GetAll<IConcreteFolder>(e.Data).ToList();

                if (!dragDocuments.Any() && !dragFolders.Any())
                {
                    return;
                }

                // If any dragged item comes from a non-user module, the whole drop is refused.
                bool selectedModulesNotContainedInTargetModule = dragDocuments.Any(d => d.GetModule().Type != ModuleType.UserModule) || dragFolders.Any(f => f.GetModule().Type != ModuleType.UserModule);

                if (selectedModulesNotContainedInTargetModule)
                {
                    return;
                }

                // Folders can't be copied, so a copy that includes a folder gets no effect.
                if (isCopying && dragFolders.Any())
                {
                    return;
                }

                // A module target isn't an IConcreteFolder, so it gets an empty chain and the next
                // check passes.
                IEnumerable<IFolder> targetFolderParentContainers = GetAllParentContainers(targetFolderOrModule as IConcreteFolder);

                // Dropping a folder into one of its own descendants would make it its own
                // ancestor, so such drops are refused.
                if (dragFolders.Any(folder => targetFolderParentContainers.Contains(folder)))
                {
                    return;
                }

                // True only when no dragged item already sits directly in the target and no
                // dragged folder is the target itself.
                bool targetFolderOrModuleDiffersFromContainer = dragDocuments.All(element => element.Container != targetFolderOrModule) &&
                                                                dragFolders.All(folder => folder.Container != targetFolderOrModule && folder != targetFolderOrModule);

                // A move into the current container changes nothing and is refused. A copy there
                // is allowed: duplicating a document into its own folder gets Copy.
                if (targetFolderOrModuleDiffersFromContainer || isCopying)
                {
                    e.Effects = isCopying ? DragEffects.Copy : DragEffects.Move;
                }
            }
        }

        private void OnDrop(object sender, TreeDragEventArgs<object, IconsAndLabelTreeItemViewModel> e)
        {
            // An empty drop or a missing target throws. A target that is neither a folder nor a
            // module ends the drop silently.
            List<object> data = dragDropHelper.GetAll<object>(e.Data).ToList();

            if (!data.Any())
            {
                throw new InvalidOperationException("There are no elements to drop.");
            }

            if (e.TargetNode == null)
            {
                throw new InvalidOperationException("There's no node to drop the elements on.");
            }

            if (e.TargetNode.Object is not IFolder targetElement)
            {
                return;
            }

            bool copy = IsCopying(e.Modifiers);

            // All documents go in one batch call, duplicated for a copy and moved otherwise.
            List<INamedDocument> documents = data.OfType<INamedDocument>().ToList();

            if (documents.Any())
            {
                if (copy)
                {
                    explorerOperations.DuplicateDocuments(documents, targetElement);
                }
                else
                {
                    explorerOperations.MoveDocuments(documents, targetElement);
                }
            }

            // Folders and modules are then handled one at a time, in drop order. Folders go to
            // MoveFolder whatever the modifier keys.
            foreach (object dragElement in data)
            {
                if (dragElement is IConcreteFolder dragFolder)
                {
                    explorerOperations.MoveFolder(dragFolder, targetElement);
                }
                else if (dragElement is Module dragModule)
                {
                    // A module is moved only when dropped on another Module; the After position
                    // passes true, and any other position passes false.
                    if (targetElement is Module targetModule)
                    {
                        bool moveAfterOther = e.DragInfo.Position == GridDragPosition.After;
                        explorerOperations.MoveModule(projectManager.Project, dragModule, targetModule, moveAfterOther);
                    }
                }
            }
        }

        private static bool IsCopying(Keys modifiers)
        {
            // Control counts only on Windows, Alt on every platform. The keys must match exactly,
            // so Control+Shift is not a copy.
            return (RuntimeInformation.IsOSPlatform(OSPlatform.Windows) && modifiers == Keys.Control) || modifiers == Keys.Alt;
        }

        /// <summary>
        /// Walks up the Container chain from the folder's parent and stops after the first
        /// container that isn't an IConcreteFolder; that container is still included. Example:
        /// folder B in folder A in module M gives [A, M]. A null folder gives an empty list.
        /// </summary>
        private static IEnumerable<IFolder> GetAllParentContainers(IConcreteFolder childFolder)
        {
            List<IFolder> parents = new();
            IFolder currentFolder = childFolder?.Container;

            while (currentFolder != null)
            {
                parents.Add(currentFolder);
                currentFolder = (currentFolder as IConcreteFolder)?.Container;
            }

            return parents;
        }
    }
}
