using Eto.Forms;
using Zenranix.Common;
using System;

namespace Zenranix.Modeler.Controls.Tree
{
    /// <summary>
    /// Wraps Eto mouse arguments for the tree. Handled writes through to the original arguments, so
    /// the control sees it.
    /// </summary>
    public class TreeMouseEventArgs<TElement, TItemViewModel> where TElement : class where TItemViewModel : ITreeItemViewModel, new()
    {
        private readonly MouseEventArgs originalEventArgs;

        private readonly Lazy<INode<TElement>> node;

        [CanBeNull]
        public INode<TElement> Node => node.Value;

        public MouseButtons Buttons => originalEventArgs.Buttons;

        // When the Handled property is true, the corresponding default event handler in the control is not called. For example, to avoid selecting a row when
        // the user uses and handles the Click event using the right mouse button, you should set this value to true in your event handler.
        public bool Handled
        {
            get => originalEventArgs.Handled;
            set => originalEventArgs.Handled = value;
        }

        public TreeMouseEventArgs([NotNull] MouseEventArgs mouseEventArgs, [NotNull] TreeControl<TElement, TItemViewModel> treeControl)
        {
            if (treeControl == null) throw new ArgumentNullException(nameof(treeControl));
            this.originalEventArgs = mouseEventArgs ?? throw new ArgumentNullException(nameof(mouseEventArgs));
            // The node lookup is deferred and cached, so handlers that never read Node skip the
            // hit test.
            node = new Lazy<INode<TElement>>(() => FindTargetNode(treeControl));
        }

        /// <summary>
        /// Returns null when no cell is under the pointer or its item is not an ITreeItemViewModel.
        /// </summary>
        private INode<TElement> FindTargetNode([NotNull] TreeControl<TElement, TItemViewModel> treeControl)
        {
            var treeItemViewModel = treeControl.GetCellAt(originalEventArgs.Location)?.Item as ITreeItemViewModel;
            return treeItemViewModel?.GetNode<TElement>();
        }
    }
}
