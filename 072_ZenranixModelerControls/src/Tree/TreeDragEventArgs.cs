/*
 * Wraps an Eto drag event for a tree control, passing data, modifiers and effects straight through
 * to the original arguments. Drag info is taken once, at construction. The node under the pointer
 * is found only on the first read of TargetNode and is then cached by the Lazy, including a null
 * result.
 */
using Eto.Forms;
using Zenranix.Common;
using System;

namespace Zenranix.Modeler.Controls.Tree
{
    public class TreeDragEventArgs<TElement, TItemViewModel> where TElement : class where TItemViewModel : ITreeItemViewModel, new()
    {
        private readonly DragEventArgs originalEventArgs;

        private readonly Lazy<INode<TElement>> targetNode;

        public TreeGridViewDragInfo DragInfo { get; }

        public DataObject Data => originalEventArgs.Data;

        [CanBeNull]
        public INode<TElement> TargetNode => targetNode.Value;

        public DragEffects Effects
        {
            get => originalEventArgs.Effects;
            // Writes to the wrapped arguments, so the effect a handler sets here is the one Eto
            // sees.
            set => originalEventArgs.Effects = value;
        }

        public Keys Modifiers => originalEventArgs.Modifiers;

        public TreeDragEventArgs([NotNull] DragEventArgs dragEventArgs, [NotNull] TreeControl<TElement, TItemViewModel> treeControl)
        {
            if (treeControl == null) throw new ArgumentNullException(nameof(treeControl));
            this.originalEventArgs = dragEventArgs ?? throw new ArgumentNullException(nameof(dragEventArgs));
            DragInfo = treeControl.GetDragInfo(dragEventArgs);
            targetNode = new Lazy<INode<TElement>>(() => FindTargetNode(treeControl));
        }

        private INode<TElement> FindTargetNode([NotNull] TreeControl<TElement, TItemViewModel> treeControl)
        {
            // Hit-tests the cell at the drag location; if there is no cell, or its item is not an
            // ITreeItemViewModel, the target is null.
            var treeItemViewModel = treeControl.GetCellAt(originalEventArgs.Location)?.Item as ITreeItemViewModel;
            return treeItemViewModel?.GetNode<TElement>();
        }
    }
}
