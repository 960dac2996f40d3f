/*
 * Holds a tree node's visible, selected and expanded flags. A node counts as expanded if the user
 * or a filter expanded it, and a user collapse also clears the filter expansion.
 */
using Zenranix.Modeler.Controls.Tree;

namespace Zenranix.Modeler.Utility.Trees
{
	public class NodeViewState : INodeViewState
	{
		private bool userExpanded;

		public NodeViewState(bool expanded)
		{
			this.UserExpanded = expanded;
		}

		public bool Visible { get; set; } = true;

		public bool Expanded => this.FilterExpanded || this.UserExpanded;

		public bool UserExpanded
		{
			get => this.userExpanded;
			set {
				this.userExpanded = value;
				if (!this.userExpanded)
					this.FilterExpanded = false;
			}
		}
		public bool FilterExpanded { get; set; }

		public bool Selected { get; set; }
	}
}
