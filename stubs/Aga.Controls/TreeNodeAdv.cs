// Stand-in for Aga.Controls TreeViewAdv (not served): a node of the view, holding the model object as Tag.
using System.Collections.ObjectModel;

namespace Aga.Controls.Tree
{
	public class TreeNodeAdv
	{
		private readonly List<TreeNodeAdv> _nodes = new List<TreeNodeAdv>();
		private bool _isExpanded;
		private bool _isSelected;

		public TreeNodeAdv(object tag)
			: this(null, tag)
		{
		}

		internal TreeNodeAdv(TreeViewAdv tree, object tag)
		{
			Tree = tree;
			Tag = tag;
			Children = new ReadOnlyCollection<TreeNodeAdv>(_nodes);
		}

		public TreeViewAdv Tree { get; internal set; }

		public object Tag { get; }

		public TreeNodeAdv Parent { get; private set; }

		public ReadOnlyCollection<TreeNodeAdv> Children { get; }

		public Collection<TreeNodeAdv> Nodes => new Collection<TreeNodeAdv>(_nodes);

		internal List<TreeNodeAdv> ChildList => _nodes;

		internal void AddChild(TreeNodeAdv child)
		{
			child.Parent = this;
			child.Tree = Tree;
			_nodes.Add(child);
		}

		public bool IsLeaf { get; internal set; }

		public bool IsExpandedOnce { get; internal set; }

		public bool IsHidden { get; set; }

		public bool CanExpand => !IsLeaf;

		public int Index => Parent == null ? -1 : Parent._nodes.IndexOf(this);

		public int Level => Parent == null ? 0 : Parent.Level + 1;

		public int Row => Tree == null ? -1 : Tree.VisibleNodes.IndexOf(this);

		public TreeNodeAdv NextNode => Parent != null && Index + 1 < Parent._nodes.Count ? Parent._nodes[Index + 1] : null;

		public TreeNodeAdv PreviousNode => Parent != null && Index > 0 ? Parent._nodes[Index - 1] : null;

		public TreeNodeAdv NextVisibleNode
		{
			get
			{
				var visible = Tree?.VisibleNodes;
				var i = visible?.IndexOf(this) ?? -1;
				return i >= 0 && i + 1 < visible.Count ? visible[i + 1] : null;
			}
		}

		public TreeNodeAdv PreviousVisibleNode
		{
			get
			{
				var visible = Tree?.VisibleNodes;
				var i = visible?.IndexOf(this) ?? -1;
				return i > 0 ? visible[i - 1] : null;
			}
		}

		public bool IsExpanded
		{
			get => _isExpanded;
			set
			{
				if (value)
					Expand();
				else
					Collapse();
			}
		}

		public bool IsSelected
		{
			get => _isSelected;
			set
			{
				if (_isSelected == value)
					return;
				_isSelected = value;
				Tree?.OnNodeSelectedChanged(this);
			}
		}

		internal void SetSelectedSilently(bool value) => _isSelected = value;

		public void Expand() => Expand(true);

		/// <summary>
		/// ignoreChildren is not used in this stub, so only this node opens; in Aga.Controls,
		/// passing false opens the node's whole subtree as well.
		/// </summary>
		public void Expand(bool ignoreChildren)
		{
			if (_isExpanded || IsLeaf)
				return;
			Tree?.OnExpanding(this);
			_isExpanded = true;
			Tree?.OnExpanded(this);
		}

		public void Collapse() => Collapse(true);

		public void Collapse(bool ignoreChildren)
		{
			if (!_isExpanded)
				return;
			Tree?.OnCollapsing(this);
			_isExpanded = false;
			Tree?.OnCollapsed(this);
		}

		public void ExpandAll()
		{
			Expand();
			foreach (var child in _nodes.ToList())
				child.ExpandAll();
		}

		public void CollapseAll()
		{
			foreach (var child in _nodes)
				child.CollapseAll();
			Collapse();
		}

		public override string ToString() => Tag?.ToString() ?? base.ToString();
	}
}
