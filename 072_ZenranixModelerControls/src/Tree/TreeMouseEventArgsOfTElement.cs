using System;
using Eto.Forms;
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.Tree
{
	/// <summary>
	/// Wrapper around Eto <see cref="MouseEventArgs"/>.
	/// </summary>
	/// <typeparam name="TElement">The type of tree element.</typeparam>
	public class TreeMouseEventArgs<TElement>
		where TElement : class
	{
		/// <summary>
		/// The original <see cref="MouseEventArgs"/>, as sent by the <see cref="TreeControl{TElement}"/>.
		/// </summary>
		private readonly MouseEventArgs originalEventArgs;

		/// <summary>
		/// Lazily references the node.
		/// </summary>
		/// <returns>The node for which the mouse event was fired. May be null, if there is no node at the position of the cursor.</returns>
		private readonly Lazy<INode<TElement>> node;

		/// <summary>
		/// The node at the current mouse position.
		/// </summary>
		/// <remarks>
		/// Internally, this is backed by a lazy. The node will only be searched for when the value is actually accessed.
		/// This is to prevent unnessesary costs when the node is not actually used by the event handlers.
		/// </remarks>
		[CanBeNull]
		public INode<TElement> Node => this.node.Value;
		
		/// <summary>
		/// Reference to the <see cref="MouseEventArgs.Buttons"/> which are down.
		/// </summary>
		public MouseButtons Buttons => this.originalEventArgs.Buttons;

		/// <summary>
		/// Whether the mouse event has been handled or not.
		/// </summary>
		public bool Handled
		{
			get => this.originalEventArgs.Handled;
			// Handled is written through to the wrapped event, so setting it here stops the
			// toolkit's default handling.
			set => this.originalEventArgs.Handled = value;
		}

		public TreeMouseEventArgs([NotNull] MouseEventArgs mouseEventArgs, [NotNull] TreeControl<TElement> treeControl)
		{
			if (treeControl == null)
			{
				throw new ArgumentNullException(nameof(treeControl));
			}
			
			this.originalEventArgs = mouseEventArgs ?? throw new ArgumentNullException(nameof(mouseEventArgs));
			// The node is looked up from the event location only on first access to Node, and the
			// result is cached.
			this.node = new Lazy<INode<TElement>>(() => this.FindTargetNode(treeControl));
		}
		
		private INode<TElement> FindTargetNode([NotNull] TreeControl<TElement> treeControl)
		{
			// This gives null when the mouse is over no row or over an item that is not a tree
			// view model.
			if (!(treeControl.GetCellAt(this.originalEventArgs.Location)?.Item is ITreeItemViewModel viewModel))
			{
				return null;
			}

			return viewModel.GetNode<TElement>();
		}
	}
}
