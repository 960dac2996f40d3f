using System;
using Eto.Forms;
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.Tree
{
	/// <summary>
	/// Extended TreeGridView drag event args.
	/// </summary>
	/// <typeparam name="TElement">The type of the tree element.</typeparam>
	/// <remarks>
	/// This wraps around the normal <see cref="DragEventArgs"/> as passed by <see cref="TreeControl{TElement}"/>, and
	/// offers some convenience properties that are related to the normal drag event args. Examples of these properties include
	/// a lazy reference to the node at the position of the drag event.
	/// </remarks>
	public class TreeDragEventArgs<TElement>
		where TElement : class
	{
		/// <summary>
		/// The original <see cref="DragEventArgs"/>, as sent by the <see cref="TreeControl{TElement}"/>.
		/// </summary>
		private readonly DragEventArgs originalEventArgs;

		/// <summary>
		/// Lazily references the target node.
		/// </summary>
		/// <returns>The node which is the target of the drag event. May be null, if there is no node at the position of the cursor.</returns>
		private readonly Lazy<INode<TElement>> targetNode;

		/// <summary>
		/// The drag info as provided by <see cref="TreeControl{TElement}"/> and <see cref="TreeGridView"/>.
		/// </summary>
		public TreeGridViewDragInfo DragInfo { get; }

		/// <summary>
		/// The data which is being dragged. (NOTE: this is the same as <see cref="DragEventArgs.Data"/>)
		/// </summary>
		public DataObject Data => this.originalEventArgs.Data;

		/// <summary>
		/// The node at the current position of the drag event.
		/// </summary>
		/// <remarks>
		/// Internally, this is backed by a lazy. The node will only be searched for when the value is actually accessed.
		/// This is to prevent unnessesary costs when the node is not actually used by the event handlers.
		/// </remarks>
		[CanBeNull]
		public INode<TElement> TargetNode => this.targetNode.Value;

		/// <summary>
		/// The drag effect which will happen when the drag will complete (Copy/Move).
		/// </summary>
		public DragEffects Effects
		{
			// Effects reads and writes the original event args, so the value set here is the one
			// the toolkit sees.
			get { return this.originalEventArgs.Effects; }
			set { this.originalEventArgs.Effects = value; }
		}

		/// <summary>
		/// The modifier keys which were active while dragging was happening (for instance: Control, Alt, Shift).
		/// </summary>
		public Keys Modifiers => this.originalEventArgs.Modifiers;

		/// <summary>
		/// Both arguments are required. The drag info is read at once, but the target node is only
		/// looked up when first asked for.
		/// </summary>
		public TreeDragEventArgs([NotNull] DragEventArgs dragEventArgs, [NotNull] TreeControl<TElement> treeControl)
		{
			if (treeControl == null)
			{
				throw new ArgumentNullException(nameof(treeControl));
			}

			this.originalEventArgs = dragEventArgs ?? throw new ArgumentNullException(nameof(dragEventArgs));
			// This is computed up front because it is taken from the drag event as it stands when
			// the event is raised.
			this.DragInfo = treeControl.GetDragInfo(dragEventArgs);
			// The lookup runs at most once and is cached by the Lazy. A handler that never reads
			// TargetNode never pays for the hit test.
			this.targetNode = new Lazy<INode<TElement>>(() => this.FindTargetNode(treeControl));
		}

		private INode<TElement> FindTargetNode([NotNull] TreeControl<TElement> treeControl)
		{
			// This returns null when there is no cell under the cursor or when the cell's item is
			// not an ITreeItemViewModel, for example over empty space below the last row.
			if (!(treeControl.GetCellAt(this.originalEventArgs.Location)?.Item is ITreeItemViewModel viewModel))
			{
				return null;
			}

			return viewModel.GetNode<TElement>();
		}
	}
}
