using System.Diagnostics;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.Tree.Views {
    /// <summary>
    /// Base class for handling drag and drop behaviors in a tree control.
    /// </summary>
    public abstract class TreeDragDropHandler<TElement, TItemViewModel> : IDisposable where TElement : class
        where TItemViewModel : ITreeItemViewModel, new() {
        [NotNull]
        protected readonly Tree<TElement, TItemViewModel> tree;
        [CanBeNull]
        private ITreeItemViewModel previousTargetItem;

        /// <summary>
        /// Indicates whether the drag-and-drop handler is enabled.
        /// </summary>
        public bool IsEnabled { get; private set; } = false;

        /// <summary>
        /// Stopwatch to track the duration an item is hovered over during a drag operation.
        /// </summary>
        private readonly Stopwatch expandStopwatch = new Stopwatch();

        protected TreeDragDropHandler([NotNull] Tree<TElement, TItemViewModel> tree) {
            this.tree = tree;
        }

        /// <summary>
        /// Enables drag-and-drop functionality.
        /// </summary>
        public virtual void Enable() {
            // Guards against subscribing the handlers twice, which would double the scroll steps
            // per event.
            if (IsEnabled) { return; }

            tree.DragOver += ExpandItemAfterTimeout;
            tree.DragOver += ScrollWhenDraggingNearEdge;
            IsEnabled = true;
        }

        /// <summary>
        /// Expands an item in the tree after a specified timeout when hovered during a drag operation.
        /// </summary>
        protected virtual void ExpandItemAfterTimeout(object sender, TreeDragEventArgs<TElement, TItemViewModel> e) {
            const int expandAfterMs = 350;

            ITreeItemViewModel item = e.DragInfo.Item as ITreeItemViewModel;

            // Not expandable, already expanded or no item: the timer stops, so a later return to a
            // collapsed item restarts the count from zero.
            if (item == null || !item.Expandable || item.Expanded) {
                expandStopwatch.Stop();
            }
            else if (item != previousTargetItem) {
                // A new hover target starts the timer, so the item only expands after the pointer
                // has stayed on that same item across successive DragOver events.
                expandStopwatch.Restart();
            }
            else if (expandStopwatch.ElapsedMilliseconds > expandAfterMs) {
                item.SetExpanded(true);

                TreeControl<TElement, TItemViewModel> control = (TreeControl<TElement, TItemViewModel>) e.DragInfo.Control;

                // ReloadData can reset the scroll offset, so it is saved and restored to keep the
                // hovered row under the pointer.
                double verticalScrollPosition = control.VerticalScrollPosition;
                control.ReloadData();
                control.VerticalScrollPosition = verticalScrollPosition;
            }

            // Recorded on every call, including null, so leaving an item and coming back counts as
            // a new hover.
            previousTargetItem = item;
        }

        protected void ScrollWhenDraggingNearEdge(object sender, TreeDragEventArgs<TElement, TItemViewModel> e) {
            TreeControl<TElement, TItemViewModel> treeControl = (TreeControl<TElement, TItemViewModel>) e.DragInfo.Control;

            const float scrollThreshold = 10;
            // Mouse.Position is in screen coordinates and must be mapped into the control before
            // comparing with its height.
            PointF localMousePosition = treeControl.PointFromScreen(Mouse.Position);

            // Within 10 px of the bottom or top edge, each DragOver scrolls one line, so scrolling
            // speed follows the event rate.
            if (localMousePosition.Y > treeControl.Height - scrollThreshold) {
                treeControl.ScrollLineDown();
            }
            else if (localMousePosition.Y < scrollThreshold) {
                treeControl.ScrollLineUp();
            }
        }

        /// <summary>
        /// IsEnabled is not reset here, so a later Enable call does nothing after Dispose.
        /// </summary>
        public void Dispose() {
            if (!IsEnabled) { return; }

            tree.DragOver -= ExpandItemAfterTimeout;
            tree.DragOver -= ScrollWhenDraggingNearEdge;
        }
    }
}
