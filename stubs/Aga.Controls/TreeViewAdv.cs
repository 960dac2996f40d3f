// Stand-in for Aga.Controls TreeViewAdv (not served): a WinForms Control that builds its nodes from
// the model (children read on expansion, or all at once unless LoadOnDemand), keeps the selection,
// columns and node controls, and raises the tree's events. It draws nothing.
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Aga.Controls.Tree.NodeControls;

namespace Aga.Controls.Tree
{
	/// <summary>
	/// Decides whether a node may be added to the current selection (the view's multi-select rule).
	/// </summary>
	public interface ISelectionStrategy
	{
		bool CanMultiSelect(TreeViewAdv tree, TreeNodeAdv currentNode);
	}

	public class NodeControlsCollection : Collection<NodeControl>
	{
		private readonly TreeViewAdv _tree;

		public NodeControlsCollection(TreeViewAdv tree)
		{
			_tree = tree;
		}

		protected override void InsertItem(int index, NodeControl item)
		{
			base.InsertItem(index, item);
			item.SetParent(_tree);
		}

		protected override void RemoveItem(int index)
		{
			this[index].SetParent(null);
			base.RemoveItem(index);
		}
	}

	public class TreeViewAdv : Control
	{
		private ITreeModel _model;
		private TreeNodeAdv _root;
		private readonly List<TreeNodeAdv> _selection = new List<TreeNodeAdv>();
		private int _updateCount;

		public TreeViewAdv()
		{
			Columns = new TreeColumnCollection();
			NodeControls = new NodeControlsCollection(this);
			SelectedNodes = new ReadOnlyCollection<TreeNodeAdv>(_selection);
			VScrollBar = new VScrollBar { Visible = false };
			HScrollBar = new HScrollBar { Visible = false };
			_root = CreateRoot();
		}

		public TreeColumnCollection Columns { get; }

		public NodeControlsCollection NodeControls { get; }

		public ReadOnlyCollection<TreeNodeAdv> SelectedNodes { get; }

		public VScrollBar VScrollBar { get; }

		public HScrollBar HScrollBar { get; }

		public bool UseColumns { get; set; }

		public bool ShowLines { get; set; } = true;

		public bool ShowPlusMinus { get; set; } = true;

		public bool ShowNodeToolTips { get; set; }

		public bool FullRowSelect { get; set; }

		public bool HideSelection { get; set; }

		public bool LoadOnDemand { get; set; }

		public bool AsyncExpanding { get; set; }

		public bool AutoRowHeight { get; set; }

		public bool AllowColumnReorder { get; set; }

		public bool DisplayDraggingNodes { get; set; }

		public bool UnloadCollapsedOnReload { get; set; }

		public int RowHeight { get; set; } = 16;

		public int Indent { get; set; } = 19;

		public int ColumnHeaderHeight { get; set; } = 20;

		public int OffsetX { get; set; }

		public Color LineColor { get; set; } = SystemColors.ControlDark;

		public Color DragDropMarkColor { get; set; } = Color.Black;

		public float DragDropMarkWidth { get; set; } = 3f;

		public BorderStyle BorderStyle { get; set; } = BorderStyle.Fixed3D;

		public GridLineStyle GridLineStyle { get; set; }

		public TreeSelectionMode SelectionMode { get; set; }

		public ISelectionStrategy SelectionStrategy { get; set; }

		public IToolTipProvider DefaultToolTipProvider { get; set; }

		public DropPosition DropPosition { get; set; }

		public TreeNodeAdv CurrentNode { get; private set; }

		public TreeNodeAdv Root => _root;

		public int RowCount => VisibleNodes.Count;

		/// <summary>
		/// Width of the area the rows are shown in (the client width less a shown vertical scroll bar).
		/// </summary>
		public int ViewWidth => Math.Max(0, ClientSize.Width - (VScrollBar.Visible ? VScrollBar.Width : 0));

		public ITreeModel Model
		{
			get => _model;
			set
			{
				if (_model == value)
					return;
				if (_model != null)
					UnbindModelEvents();
				_model = value;
				if (_model != null)
					BindModelEvents();
				FullUpdate();
			}
		}

		public IEnumerable<TreeNodeAdv> AllNodes
		{
			get
			{
				var stack = new Stack<TreeNodeAdv>(_root.Children.Reverse());
				while (stack.Count > 0)
				{
					var node = stack.Pop();
					yield return node;
					foreach (var child in node.Children.Reverse())
						stack.Push(child);
				}
			}
		}

		internal List<TreeNodeAdv> VisibleNodes
		{
			get
			{
				var result = new List<TreeNodeAdv>();
				void Add(TreeNodeAdv parent)
				{
					foreach (var child in parent.Children)
					{
						if (child.IsHidden)
							continue;
						result.Add(child);
						if (child.IsExpanded)
							Add(child);
					}
				}
				Add(_root);
				return result;
			}
		}

		/// <summary>
		/// The anchor of a multiple selection: the node selected first (null with nothing selected).
		/// </summary>
		public TreeNodeAdv SelectionStart => SelectedNode;

		public TreeNodeAdv SelectedNode
		{
			get => _selection.Count > 0 ? _selection[0] : null;
			set
			{
				if (SelectedNode == value && _selection.Count <= 1)
					return;
				foreach (var node in _selection)
					node.SetSelectedSilently(false);
				_selection.Clear();
				if (value != null)
				{
					value.SetSelectedSilently(true);
					_selection.Add(value);
				}
				CurrentNode = value;
				OnSelectionChanged();
			}
		}

		public event EventHandler SelectionChanged;
		public event EventHandler<TreeViewAdvEventArgs> Expanding;
		public event EventHandler<TreeViewAdvEventArgs> Expanded;
		public event EventHandler<TreeViewAdvEventArgs> Collapsing;
		public event EventHandler<TreeViewAdvEventArgs> Collapsed;
		public event EventHandler<TreeNodeAdvMouseEventArgs> NodeMouseClick;
		public event EventHandler<TreeNodeAdvMouseEventArgs> NodeMouseDoubleClick;
		public event EventHandler<TreeColumnEventArgs> ColumnClicked;
		public event EventHandler<TreeColumnEventArgs> ColumnWidthChanged;
		public event ItemDragEventHandler ItemDrag;
		public event EventHandler<TreeModelEventArgs> NodesChanged;
		public event EventHandler<TreePathEventArgs> StructureChanged;

		/// <summary>
		/// Only the nesting count is kept, and nothing reads it. Model changes are still applied at
		/// once, and EndUpdate does no refresh, whereas Aga.Controls holds back painting and
		/// updates until the last EndUpdate.
		/// </summary>
		public void BeginUpdate() => _updateCount++;

		public void EndUpdate()
		{
			if (_updateCount > 0)
				_updateCount--;
		}

		public void FullUpdate()
		{
			var expanded = new HashSet<object>(AllNodes.Where(n => n.IsExpanded).Select(n => n.Tag));
			var selected = _selection.Select(n => n.Tag).ToList();
			_root = CreateRoot();
			if (_model != null)
			{
				ReadChildren(_root, !LoadOnDemand);
				RestoreExpanded(_root, expanded);
			}
			_selection.Clear();
			foreach (var tag in selected)
			{
				var node = FindNodeByTag(tag);
				if (node != null)
				{
					node.SetSelectedSilently(true);
					_selection.Add(node);
				}
			}
			if (CurrentNode != null && !_selection.Contains(CurrentNode))
				CurrentNode = SelectedNode;
		}

		private void RestoreExpanded(TreeNodeAdv parent, HashSet<object> expanded)
		{
			foreach (var child in parent.Children)
			{
				if (child.Tag != null && expanded.Contains(child.Tag))
				{
					child.Expand();
					RestoreExpanded(child, expanded);
				}
			}
		}

		private TreeNodeAdv CreateRoot() => new TreeNodeAdv(this, null) { IsExpandedOnce = true };

		private void ReadChildren(TreeNodeAdv parent, bool recursive)
		{
			parent.ChildList.Clear();
			parent.IsExpandedOnce = true;
			var children = _model.GetChildren(GetPath(parent));
			if (children == null)
				return;
			foreach (var obj in children)
			{
				var node = new TreeNodeAdv(this, obj);
				parent.AddChild(node);
				node.IsLeaf = _model.IsLeaf(GetPath(node));
				if (recursive && !node.IsLeaf)
					ReadChildren(node, true);
			}
		}

		public TreePath GetPath(TreeNodeAdv node)
		{
			if (node == null || node == _root)
				return TreePath.Empty;
			var stack = new Stack<object>();
			for (var n = node; n != null && n != _root; n = n.Parent)
				stack.Push(n.Tag);
			return new TreePath(stack.ToArray());
		}

		public TreeNodeAdv FindNode(TreePath path) => FindNode(path, false);

		public TreeNodeAdv FindNode(TreePath path, bool readChildren)
		{
			if (path == null || path.IsEmpty())
				return _root;
			var node = _root;
			foreach (var obj in path.FullPath)
			{
				if (readChildren && !node.IsExpandedOnce && _model != null)
					ReadChildren(node, false);
				node = node.Children.FirstOrDefault(c => Equals(c.Tag, obj));
				if (node == null)
					return null;
			}
			return node;
		}

		public TreeNodeAdv FindNodeByTag(object tag) => AllNodes.FirstOrDefault(n => Equals(n.Tag, tag));

		public void ExpandAll() => _root.ExpandAll();

		/// <summary>
		/// Expands or collapses the node (a null node is ignored); ignoreChildren is passed on to Expand/Collapse.
		/// </summary>
		public void SetIsExpanded(TreeNodeAdv node, bool value, bool ignoreChildren)
		{
			if (node == null)
				return;
			if (value)
				node.Expand(ignoreChildren);
			else
				node.Collapse(ignoreChildren);
		}

		public void CollapseAll()
		{
			foreach (var child in _root.Children)
				child.CollapseAll();
		}

		public void ClearSelection() => SelectedNode = null;

		/// <summary>
		/// This stub only expands the node's ancestors and does not scroll. Aga.Controls also
		/// scrolls the view so that the node's row is on screen.
		/// </summary>
		public void EnsureVisible(TreeNodeAdv node)
		{
			for (var parent = node?.Parent; parent != null && parent != _root; parent = parent.Parent)
				parent.Expand();
		}

		/// <summary>
		/// This does the same as EnsureVisible, so the node's ancestors are expanded and no scroll
		/// position changes.
		/// </summary>
		public void ScrollTo(TreeNodeAdv node) => EnsureVisible(node);

		public void SelectNextVisibleNode()
		{
			var next = SelectedNode?.NextVisibleNode ?? (SelectedNode == null ? VisibleNodes.FirstOrDefault() : null);
			if (next != null)
				SelectedNode = next;
		}

		public void SelectPrevVisibleNode()
		{
			var previous = SelectedNode?.PreviousVisibleNode;
			if (previous != null)
				SelectedNode = previous;
		}

		/// <summary>
		/// The body is empty, so the column keeps its width. Aga.Controls widens or narrows the
		/// column to fit its contents.
		/// </summary>
		public void AutoSizeColumn(TreeColumn column)
		{
		}

		/// <summary>
		/// Row rectangle of a visible node (rows of RowHeight, indented by level); empty for others.
		/// </summary>
		public Rectangle GetNodeBounds(TreeNodeAdv node)
		{
			var row = node?.Row ?? -1;
			if (row < 0)
				return Rectangle.Empty;
			var x = (node.Level - 1) * Indent;
			return new Rectangle(x, row * RowHeight, Math.Max(0, Width - x), RowHeight);
		}

		public TreeNodeAdv GetNodeAt(Point point)
		{
			if (RowHeight <= 0)
				return null;
			var row = point.Y / RowHeight + VScrollBar.Value;
			var visible = VisibleNodes;
			return row >= 0 && row < visible.Count ? visible[row] : null;
		}

		/// <summary>
		/// This always reports the first node control and the whole row's bounds, whatever control
		/// lies under the point. Aga.Controls returns the control actually hit and that control's
		/// own bounds.
		/// </summary>
		public NodeControlInfo GetNodeControlInfoAt(Point point)
		{
			var node = GetNodeAt(point);
			if (node == null)
				return NodeControlInfo.Empty;
			return new NodeControlInfo(NodeControls.FirstOrDefault(), GetNodeBounds(node), node);
		}

		internal void OnNodeSelectedChanged(TreeNodeAdv node)
		{
			if (node.IsSelected)
			{
				if (SelectionMode == TreeSelectionMode.Single
				    || (SelectionStrategy != null && _selection.Count > 0 && !SelectionStrategy.CanMultiSelect(this, node)))
				{
					foreach (var other in _selection)
						other.SetSelectedSilently(false);
					_selection.Clear();
				}
				_selection.Add(node);
				CurrentNode = node;
			}
			else
			{
				_selection.Remove(node);
			}
			OnSelectionChanged();
		}

		internal void OnExpanding(TreeNodeAdv node)
		{
			if (!node.IsExpandedOnce && _model != null)
				ReadChildren(node, false);
			Expanding?.Invoke(this, new TreeViewAdvEventArgs(node));
		}

		internal void OnExpanded(TreeNodeAdv node) => Expanded?.Invoke(this, new TreeViewAdvEventArgs(node));

		internal void OnCollapsing(TreeNodeAdv node) => Collapsing?.Invoke(this, new TreeViewAdvEventArgs(node));

		internal void OnCollapsed(TreeNodeAdv node)
		{
			if (_model is TreeModelBase modelBase && modelBase.RemoveCollapsedNode(GetPath(node)))
			{
				node.ChildList.Clear();
				node.IsExpandedOnce = false;
			}
			Collapsed?.Invoke(this, new TreeViewAdvEventArgs(node));
		}

		protected virtual void OnSelectionChanged() => SelectionChanged?.Invoke(this, EventArgs.Empty);

		protected virtual void OnItemDrag(MouseButtons buttons, object data) => ItemDrag?.Invoke(this, new ItemDragEventArgs(buttons, data));

		protected virtual void OnColumnClicked(TreeColumn column) => ColumnClicked?.Invoke(this, new TreeColumnEventArgs(column));

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			var node = GetNodeAt(e.Location);
			if (node == null)
				return;
			var args = CreateMouseArgs(e, node);
			foreach (var control in NodeControls)
			{
				control.MouseDown(args);
				if (args.Handled)
					break;
			}
			if (!args.Handled)
				SelectedNode = node;
			NodeMouseClick?.Invoke(this, args);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			var node = GetNodeAt(e.Location);
			if (node != null)
				NodeMouseDoubleClick?.Invoke(this, CreateMouseArgs(e, node));
		}

		private TreeNodeAdvMouseEventArgs CreateMouseArgs(MouseEventArgs e, TreeNodeAdv node)
		{
			var info = GetNodeControlInfoAt(e.Location);
			return new TreeNodeAdvMouseEventArgs(e)
			{
				Node = node,
				Control = info.Control,
				ControlBounds = info.Bounds,
				ViewLocation = e.Location,
				ModifierKeys = ModifierKeys
			};
		}

		private void BindModelEvents()
		{
			_model.StructureChanged += OnModelStructureChanged;
			_model.NodesChanged += OnModelNodesChanged;
			_model.NodesInserted += OnModelNodesInsertedOrRemoved;
			_model.NodesRemoved += OnModelNodesInsertedOrRemoved;
		}

		private void UnbindModelEvents()
		{
			_model.StructureChanged -= OnModelStructureChanged;
			_model.NodesChanged -= OnModelNodesChanged;
			_model.NodesInserted -= OnModelNodesInsertedOrRemoved;
			_model.NodesRemoved -= OnModelNodesInsertedOrRemoved;
		}

		private void OnModelStructureChanged(object sender, TreePathEventArgs e)
		{
			var node = FindNode(e.Path);
			if (node == null || node == _root)
			{
				FullUpdate();
			}
			else
			{
				var wasExpanded = node.IsExpanded;
				ReadChildren(node, !LoadOnDemand);
				node.IsLeaf = _model.IsLeaf(e.Path);
				if (wasExpanded)
					node.Expand();
			}
			StructureChanged?.Invoke(this, e);
		}

		private void OnModelNodesChanged(object sender, TreeModelEventArgs e) => NodesChanged?.Invoke(this, e);

		private void OnModelNodesInsertedOrRemoved(object sender, TreeModelEventArgs e)
		{
			var node = FindNode(e.Path);
			if (node != null && node.IsExpandedOnce)
				ReadChildren(node, !LoadOnDemand);
		}
	}
}
