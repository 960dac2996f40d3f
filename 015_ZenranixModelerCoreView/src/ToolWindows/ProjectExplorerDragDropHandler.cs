/*
 * Drag-and-drop for the project explorer tree, for moving or copying documents and folders and for
 * reordering user modules. Init builds a handler and subscribes it to the tree's drag events, and
 * those subscriptions are the only references to it here. OnBeginDragDrop takes a sorted snapshot
 * of the user modules and starts the drag with the selected objects. On each DragOver three
 * handlers run in subscription order: they auto-expand the hovered node, scroll near the edges,
 * and decide the allowed effect. OnDrop then calls the explorer operations for each dragged item
 * according to its type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Eto;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    internal class ProjectExplorerDragDropHandler
    {
        /// <summary>
        /// Snapshot of the non-system modules in SortIndex order, replaced at the start of every
        /// drag, so SetDragEffects can find a dragged module's neighbours.
        /// </summary>
        private LinkedList<IModule> userModules = new LinkedList<IModule>();
        /// <summary>
        /// Measures how long the pointer has stayed over the same collapsed node across successive
        /// DragOver events.
        /// </summary>
        private readonly Stopwatch expandStopwatch = new Stopwatch();
        private readonly ProjectExplorer projectExplorer;
        private readonly ProjectExplorerViewModel viewModel;
        private readonly IExplorerOperations explorerOperations;
        private readonly IProjectManager projectManager;
        private readonly IDragDropHelper dragDropHelper;
        /// <summary>
        /// Node under the pointer during the last DragOver, or null; compared with the current node
        /// to tell whether the hover is continuing.
        /// </summary>
        [CanBeNull] private ITreeItemViewModel previousTargetItem;

        private ProjectExplorerDragDropHandler(
            [NotNull] ProjectExplorer projectExplorer,
            [NotNull] ProjectExplorerViewModel viewModel,
            [NotNull] IExplorerOperations explorerOperations,
            [NotNull] IProjectManager projectManager,
            [NotNull] IDragDropHelper dragDropHelper)
        {
            this.projectExplorer = projectExplorer ?? throw new ArgumentNullException(nameof(projectExplorer));
            this.viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            this.explorerOperations = explorerOperations ?? throw new ArgumentNullException(nameof(explorerOperations));
            this.projectManager = projectManager ?? throw new ArgumentNullException(nameof(projectManager));
            this.dragDropHelper = dragDropHelper ?? throw new ArgumentNullException(nameof(dragDropHelper));
        }

        /// <summary>
        /// Static entry point: the instance is never returned, and it stays reachable through the
        /// tree's event delegates.
        /// </summary>
        public static void Init(
            [NotNull] ProjectExplorer projectExplorer,
            [NotNull] ProjectExplorerViewModel viewModel,
            [NotNull] IExplorerOperations explorerOperations,
            [NotNull] IProjectManager projectManager,
            [NotNull] IDragDropHelper dragDropHelper) =>
            new ProjectExplorerDragDropHandler(projectExplorer, viewModel, explorerOperations, projectManager, dragDropHelper).Enable();

        private void Enable()
        {
            projectExplorer.Tree.BeginDragDrop += this.OnBeginDragDrop;
            projectExplorer.Tree.DragOver += this.ExpandItemAfterTimeout;
            projectExplorer.Tree.DragOver += ScrollWhenDraggingNearEdge;
            projectExplorer.Tree.DragOver += this.SetDragEffects;
            projectExplorer.Tree.DragDrop += this.OnDrop;
        }

        private void OnBeginDragDrop(object sender, TreeMouseEventArgs<object> e)
        {
            // Taken before the drag starts so the neighbour checks use the order at drag start.
            userModules = new LinkedList<IModule>(GetUserModules());
            var selectedObjects = viewModel.SelectedNodes.Select(n => n.Object);
            // Both Copy and Move are offered; SetDragEffects narrows the effect per target while
            // dragging.
            dragDropHelper.StartDragDrop(projectExplorer, selectedObjects, DragEffects.Copy | DragEffects.Move);
            e.Handled = true;
        }

        private IEnumerable<IModule> GetUserModules() => viewModel.Nodes.Select(n => n.Object)
            .OfType<IModule>()
            .Where(m => !m.IsSystemModule)
            .OrderBy(m => m.SortIndex);

        private void ExpandItemAfterTimeout(object sender, TreeDragEventArgs<object> e)
        {
            // Auto-expand is switched off while modules are dragged, because modules are only
            // reordered and never dropped inside a node.
            if (dragDropHelper.GetAll<Module>(e.Data).Any())
            {
                return;
            }

            // If you drag an item over a collapsed node we want to expand it after a specific timeout
            // That makes using TreeGridViews a lot easier
            var item = e.DragInfo.Item as ITreeItemViewModel;
            if (item != null && item.Expandable && !item.Expanded)
            {
                // A new hover target restarts the timer. Expansion happens only on a later event
                // over the same node after more than 350 ms. Example: events at 0, 200 and 400 ms
                // over one node expand it at 400 ms.
                if (item != previousTargetItem)
                {
                    expandStopwatch.Restart();
                }
                else if (expandStopwatch.ElapsedMilliseconds > 350)
                {
                    // Once the node is expanded, the next event takes the else branch and stops
                    // the stopwatch, so expansion is not repeated.
                    item.SetExpanded(true);
                    var control = (TreeControl<object>) e.DragInfo.Control;
                    // The scroll position is saved before ReloadData and written back after it, so
                    // the reload does not move the view.
                    var position = control.VerticalScrollPosition;

                    // Workaround for https://github.com/picoe/Eto/issues/1931
                    control.ReloadData();
                    control.VerticalScrollPosition = position;
                }
            }
            else
            {
                // Pointer is over nothing, a leaf, or an already expanded node, so timing stops
                // until a new collapsed node is hovered.
                expandStopwatch.Stop();
            }

            previousTargetItem = item;
        }

        private static void ScrollWhenDraggingNearEdge(object sender, TreeDragEventArgs<object> e)
        {
            var control = (TreeControl<object>) e.DragInfo.Control;
            var point = control.PointFromScreen(Mouse.Position);
            // Within 10 pixels of the bottom or top edge, each DragOver scrolls one line, so
            // holding the pointer there keeps scrolling.
            if (point.Y > control.Height - 10)
            {
                control.ScrollLineDown();
            }
            else if (point.Y < 10)
            {
                control.ScrollLineUp();
            }
        }

        private void SetDragEffects(object sender, TreeDragEventArgs<object> e)
        {
            // With no target node the effect is left untouched.
            if (e.TargetNode == null)
            {
                return;
            }

            bool copying = IsCopying(e.Modifiers);

            var singleItem = dragDropHelper.GetSingle<object>(e.Data);
            var draggedModule = singleItem as IModule;
            // A single dragged module can only be reordered: copying is refused, and the target
            // must also be a module.
            if (draggedModule != null)
            {
                if (copying)
                {
                    return;
                }

                var targetModule = e.TargetNode.Object as IModule;
                if (targetModule == null)
                {
                    return;
                }

                var draggedLinkedListNode = this.userModules.Find(draggedModule);

                // If the module is not in the snapshot (for example a system module), Find returns
                // null, both neighbours are null, and every other user module counts as a valid
                // target.
                var previousModule = draggedLinkedListNode?.Previous?.Value;
                var nextModule = draggedLinkedListNode?.Next?.Value;
                var validTargetModules = this.userModules.Where(m => m != draggedModule && m != previousModule && m != nextModule);

                // Insert positions next to a neighbour are accepted only when they change the
                // order. Example with modules A,B,C,D when dragging B: A-Before, C-After and any
                // position on D are allowed, but A-After and C-Before are refused. A system-module
                // target is allowed only with After and only when the dragged module has a
                // predecessor. App-store targets are always refused.
                var canDropModule = (targetModule != draggedModule && !targetModule.FromAppStore) &&
                                    ((targetModule.IsSystemModule && e.DragInfo.Position == GridDragPosition.After && previousModule != null) ||
                                     (targetModule == previousModule && e.DragInfo.Position == GridDragPosition.Before) ||
                                     (targetModule == nextModule && e.DragInfo.Position == GridDragPosition.After) ||
                                     validTargetModules.Contains(targetModule));
                if (canDropModule)
                {
                    e.DragInfo.RestrictToInsert();

                    //The effects are sent with the e(vent), but also with the DragInfo
                    //We have to set the e.Effects because of https://github.com/picoe/Eto/issues/1041
                    e.Effects = DragEffects.Move;
                }
            }
            else
            {
                // Documents and folders drop onto a node, never between nodes.
                e.DragInfo.RestrictToOver();

                if (!(e.TargetNode?.Object is IFolder targetFolder))
                {
                    return;
                }

                // The module owning the target folder decides whether the drop is allowed; a
                // read-only module rejects the whole group.
                var targetModule = targetFolder.GetModule();

                // group drop on read only module is not supported
                if (!targetModule.IsEditable)
                {
                    return;
                }

                var genericDocuments = dragDropHelper.GetAll<INamedDocument>(e.Data).ToList();
                var folders = dragDropHelper.GetAll<IConcreteFolder>(e.Data).ToList();

                if (!genericDocuments.Any() && !folders.Any())
                {
                    return;
                }

                // Folders can only be moved, so a copy that includes any folder is refused.
                if (copying && folders.Any())
                {
                    return;
                }

                // Returns an empty list when the target is not a concrete folder, so the ancestor
                // check then rejects nothing.
                var targetFolderParentContainers = GetAllParentContainers(targetFolder as IConcreteFolder);
                // Refuses dropping a folder into itself via one of its descendants, i.e. when a
                // dragged folder is an ancestor of the target.
                if (folders.Any(folder => targetFolderParentContainers.Contains(folder)))
                {
                    return;
                }

                // A move is refused if any document is already in the target, or if any folder is
                // the target or already in it. Copies skip this check, so a document can be
                // duplicated into its own folder.
                if (!(genericDocuments.All(element => element.Container != targetFolder) &&
                      folders.All(folder => folder.Container != targetFolder && folder != targetFolder)) &&
                    !copying)
                {
                    return;
                }

                e.Effects = copying ? DragEffects.Copy : DragEffects.Move;
            }
        }

        private void OnDrop(object sender, TreeDragEventArgs<object> e)
        {
            // Drop with nothing dragged or with no target node is treated as an invalid state and
            // throws rather than being ignored.
            List<object> draggedItems = dragDropHelper.GetAll<object>(e.Data).ToList();
            if (!draggedItems.Any())
            {
                throw new InvalidOperationException("There are no elements to drop.");
            }

            if (e.TargetNode == null)
            {
                throw new InvalidOperationException("There's no node to drop the elements on.");
            }

            // Non-folder targets silently ignore the drop.
            if (!(e.TargetNode.Object is IFolder target))
            {
                return;
            }

            bool copying = IsCopying(e.Modifiers);
            INamedDocument duplicate = null;

            // Cases are tried in order, so documents are matched before folders and modules. A
            // module drops only onto another module, and items of any other type are skipped.
            foreach (var item in draggedItems)
            {
                switch (item)
                {
                    case INamedDocument document when copying:
                        // Only the last duplicate is kept, for opening after the loop.
                        duplicate = this.explorerOperations.DuplicateDocument(document, target);
                        break;
                    case INamedDocument document:
                        this.explorerOperations.MoveDocument(document, target);
                        break;
                    case IConcreteFolder folder:
                        this.explorerOperations.MoveFolder(folder, target);
                        break;
                    case Module fromModule when target is Module toModule:
                        // Before versus After from the drop position decides on which side of the
                        // target module the dragged module lands.
                        var after = e.DragInfo.Position == GridDragPosition.After;
                        this.explorerOperations.MoveModule(this.projectManager.Project, fromModule, toModule, after);
                        break;
                }
            }

            // The duplicate is opened only when a single item was dragged, so copying several
            // documents opens no editor.
            if (dragDropHelper.GetSingle<object>(e.Data) != null && duplicate != null)
            {
                // Show the duplicated document
                DocumentUtil.Edit(duplicate);
            }
        }

        /// <summary>
        /// Copy is Alt on every platform, or Control alone on Windows; the check uses equality, so
        /// combinations with other modifiers count as a move.
        /// </summary>
        private static bool IsCopying(Keys modifiers) =>
            (EtoEnvironment.Platform.IsWindows && modifiers == Keys.Control) ||
            modifiers == Keys.Alt;

        /// <summary>
        /// Walks up through Container links, collecting every ancestor from the direct parent to
        /// the root. The walk stops at the first container that is not a concrete folder, after
        /// adding it. A null child gives an empty list.
        /// </summary>
        private static IEnumerable<IFolder> GetAllParentContainers(IConcreteFolder childFolder)
        {
            var allParentContainers = new List<IFolder>();
            IFolder parentFolder = childFolder?.Container;
            while (parentFolder != null)
            {
                allParentContainers.Add(parentFolder);
                parentFolder = (parentFolder as IConcreteFolder)?.Container;
            }

            return allParentContainers;
        }
    }
}
