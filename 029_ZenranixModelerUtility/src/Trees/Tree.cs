/*
 * Wraps a tree view in a user control that adds a filter box, expand and collapse buttons,
 * keyboard shortcuts, context menus and drag-and-drop, and reports these to its owner through
 * events. Callers pass INode trees to BuildTree, which keeps them as the unfiltered source.
 * UpdateTree then hands either those nodes or a filtered copy to the NodesTreeModel and runs the
 * auto-expansion steps. Each displayed TreeNodeAdv carries its Node in Tag, and most members
 * convert between the two through that tag or through the Node's Object. The tree is rebuilt on
 * every change to the filter text, and while the filter box has focus the arrow keys still move
 * the tree selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IContainer = System.ComponentModel.IContainer;
using Timer = System.Windows.Forms.Timer;
using Aga.Controls.Tree;
using Zenranix.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Menus;
using Zenranix.Modeler.Utility.Trees.Selection;
using SingleSelectionStrategy = Zenranix.Modeler.Utility.Trees.Selection.SingleSelectionStrategy;

namespace Zenranix.Modeler.Utility.Trees
{
	public class Tree : UserControl
	{
		/// <summary>
		/// Text color for header nodes, applied in NodeLabelOnDrawText together with the stylesheet
		/// font.
		/// </summary>
		private static readonly Color headerColor = Color.FromArgb(0, 51, 153);

		private readonly IKeysPressedProvider keysPressedProvider;

		private bool rootIsSorted = true;

		/// <summary>
		/// Largest number of leaves a filtered result may have and still be fully expanded with its
		/// first leaf selected; at 26 or more leaves the filtered tree is left as built.
		/// </summary>
		private const int EXPAND_THRESHOLD = 25;

		/// <summary>
		/// Ticks after 500 ms of hovering a drag over the same collapsed parent node, then expands
		/// that node and stops itself.
		/// </summary>
		private readonly Timer dragOverTimer;

		/// <summary>
		/// The node the running drag-over timer will expand; reset to null whenever the timer is
		/// stopped.
		/// </summary>
		private TreeNodeAdv dragOverNode;

		/// <summary>
		/// Unfiltered roots from the last BuildTree call; each filter change is computed from these
		/// rather than from the displayed tree, so clearing the filter brings every node back.
		/// </summary>
		private IEnumerable<INode> originalNodes;

		private SelectionStrategy selectionStrategy;

		private IContainer components;

		private TreeViewAdv treeView;

		private Aga.Controls.Tree.NodeControls.NodeIcon nodeIcon;

		private Aga.Controls.Tree.NodeControls.NodeTextBox nodeLabel;

		private Panel searchPanel;

		private Label filterLabel;

		public BetterTextBox searchTextBox;

		private ToolStripEx toolStrip;

		private ToolStripButton expandAllButton;

		private ToolStripButton collapseAllButton;

		private Aga.Controls.Tree.NodeControls.NodeIcon nodeMarginImage;

		private Aga.Controls.Tree.NodeControls.NodeIcon nodePreIcon;

		public delegate void ContextMenuOpeningDelegate(IEnumerable<Node> nodes, IList<MenuItemModel> items);

		public delegate void DragDropDelegate(Node target, NodePosition position, IDataObject data, bool copy);

		public delegate bool DragOverDelegate(Node target, NodePosition position, IDataObject data, bool copy);

		public delegate void StartDragNodeDelegate(object sender, StartDragNodeEventArgs eventArgs);

		[Category("Tree")]
		[Description("Occurs when a context-menu is needed for a node.")]
		public event ContextMenuOpeningDelegate ContextMenuOpening = delegate
		{
		};

		[Category("Tree")]
		[Description("Occurs after the selected node changed.")]
		public event Action<object> SelectionChanged;

		[Category("Tree")]
		[Description("Occurs when a node is double-clicked or Enter is pressed while a node is selected.")]
		public event Action<Node> NodeActivated;

		[Category("Tree")]
		[Description("Occurs when the Delete key is pressed.")]
		public event Action DeletePressed;

		[Category("Tree")]
		[Description("Occurs when the F2 key (rename) is pressed.")]
		public event Action RenamePressed;

		[Category("Tree")]
		[Description("Occurs when something is dragged over a node.")]
		public event DragOverDelegate NodeDragOver;

		[Category("Tree")]
		[Description("Occurs when something is dropped on a node.")]
		public event DragDropDelegate NodeDragDrop;

		[Category("Tree")]
		[Description("Occurs when a drag-and-drop operation is started on a node.")]
		public event StartDragNodeDelegate StartDragNode;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object SelectedObject
		{
			get
			{
				if (treeView.SelectedNode != null)
				{
					return ObjectOfNode(treeView.SelectedNode);
				}

				return null;
			}
			set
			{
				treeView.SelectedNode = FindNodeOf(value);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IEnumerable<Node> SelectedNodes
		{
			get
			{
				// Selected rows whose Tag is not a Node are dropped by OfType.
				return treeView.SelectedNodes.Select(delegate(TreeNodeAdv n)
				{
					return n.Tag;
				}).OfType<Node>();
			}
		}

		public Node SelectedNode
		{
			get
			{
				return ObjectUtil.Apply(treeView.SelectedNode, GetCustomNode);
			}
		}

		[Category("Behavior")]
		[DefaultValue(true)]
		[PublicAPI]
		[Description("Indicates whether the top-level nodes are sorted.")]
		public bool RootIsSorted
		{
			get
			{
				return rootIsSorted;
			}
			set
			{
				rootIsSorted = value;
			}
		}

		[Category("Behavior")]
		[DefaultValue(true)]
		[PublicAPI]
		[Description("Indicates whether to show lines between tree nodes.")]
		public bool ShowLines
		{
			get
			{
				return treeView.ShowLines;
			}
			set
			{
				treeView.ShowLines = value;
			}
		}

		public override bool AllowDrop
		{
			get
			{
				return treeView.AllowDrop;
			}
			set
			{
				treeView.AllowDrop = value;
			}
		}

		public void ClearSelection()
		{
			treeView.SelectedNode = null;
		}

		[Category("Behavior")]
		[DefaultValue(true)]
		[PublicAPI]
		[Description("Indicates whether to show a filter text box.")]
		public bool ShowFilter
		{
			get
			{
				return searchPanel.Visible;
			}
			set
			{
				searchPanel.Visible = value;
			}
		}

		[Category("Behavior")]
		[DefaultValue(true)]
		[PublicAPI]
		[Description("Indicates whether to show expand and collapse buttons.")]
		public bool ShowExpandCollapseButtons
		{
			get
			{
				return toolStrip.Visible;
			}
			set
			{
				toolStrip.Visible = value;
			}
		}

		private string SearchText
		{
			get
			{
				return searchTextBox.Text.Trim().ToLowerInvariant();
			}
		}

		private bool HasSearchText
		{
			get
			{
				return SearchText != "";
			}
		}

		public SelectionStrategy SelectionStrategy
		{
			get
			{
				return selectionStrategy;
			}
			set
			{
				// The strategy and its selection mode are passed on to the tree view, while the
				// getter returns the stored field.
				selectionStrategy = value;
				treeView.SelectionStrategy = value;
				treeView.SelectionMode = value.SelectionMode;
			}
		}

		public Tree()
		{
			// Must run first: every control field used below is created there, and the later casts
			// to NodesTreeModel depend on the model assigned in this constructor.
			InitializeComponent();
			keysPressedProvider = ServiceLocator.Resolve<IKeysPressedProvider>();
			expandAllButton.Image = Icons.ExpandAll;
			collapseAllButton.Image = Icons.CollapseAll;
			treeView.Font = SystemFonts.DefaultFont;
			treeView.Model = new NodesTreeModel();
			nodeLabel.DrawText += NodeLabelOnDrawText;
			dragOverTimer = new Timer();
			dragOverTimer.Tick += dragOverTimer_Tick;
			dragOverTimer.Interval = 500;
			// Set through the property so the tree view also receives the strategy's selection
			// mode, which needs treeView to exist already.
			SelectionStrategy = new SingleSelectionStrategy();
		}

		public ReadOnlyList<Node> GetSelectedNodePath()
		{
			if (treeView.SelectedNode != null)
			{
				// Casts every element of the tree view's path for the selection to Node; with no
				// selection an empty read-only list is returned instead of null.
				return treeView.GetPath(treeView.SelectedNode).FullPath.Cast<Node>().ToList().ReadOnly();
			}

			return new List<Node>().ReadOnly();
		}

		public void BuildTree(IEnumerable<INode> nodes)
		{
			originalNodes = nodes;
			// Load-on-demand is switched on if any node at any depth is lazy.
			treeView.LoadOnDemand = HasLazyNodes(nodes);
			UpdateTree();
		}

		private static bool HasLazyNodes(IEnumerable<INode> nodes)
		{
			// Any stops at the first lazy node found; otherwise the children of every non-lazy
			// node are walked.
			return nodes.Any(n => n.IsLazy || HasLazyNodes(n.GetChildren()));
		}

		private static object ObjectOfNode(TreeNodeAdv node)
		{
			return ((Node)node?.Tag)?.Object;
		}

		public void Clear()
		{
			((NodesTreeModel)treeView.Model).Clear();
			originalNodes = null;
			ClearSearchText();
		}

		private void ClearSearchText()
		{
			// The handler is detached while the text is reset so UpdateTree does not run; Clear
			// depends on this because originalNodes is already null at that point.
			searchTextBox.TextChanged -= SearchTextBoxOnTextChanged;
			searchTextBox.Text = "";
			searchTextBox.TextChanged += SearchTextBoxOnTextChanged;
		}

		private TreeNodeAdv FindNodeOf(object obj)
		{
			// Compares each node's Object with obj through Equals and returns the first match in
			// AllNodes order, or null.
			return treeView.AllNodes.FirstOrDefault(n => ObjectOfNode(n).Equals(obj));
		}

		public void ExpandFirstLevel()
		{
			foreach (TreeNodeAdv child in treeView.Root.Children)
			{
				child.Expand();
			}
		}

		public void ExpandNodeOf(object obj)
		{
			FindNodeOf(obj)?.Expand();
		}

		public void ExpandAll()
		{
			SafeExpandAll();
		}

		private void SafeExpandAll()
		{
			foreach (TreeNodeAdv child in treeView.Root.Children)
			{
				SafeExpandAll(child);
			}
		}

		private static void SafeExpandAll(TreeNodeAdv treeNode)
		{
			// Nodes for which IsUnexpandedLazyNode is true stay collapsed, and their subtrees are
			// not visited.
			if (((Node)treeNode.Tag).IsUnexpandedLazyNode())
			{
				return;
			}

			treeNode.Expand();
			foreach (TreeNodeAdv child in treeNode.Children)
			{
				SafeExpandAll(child);
			}
		}

		public void CollapseAll()
		{
			treeView.CollapseAll();
			// A lone root is reopened after collapsing, the same way ExpandSingleNode treats it
			// during rebuilds.
			if (treeView.Root.Children.Count == 1)
			{
				treeView.Root.Children[0].Expand();
			}
		}

		private static void NodeLabelOnDrawText(object sender, Aga.Controls.Tree.NodeControls.DrawEventArgs e)
		{
			// Only header nodes get the stylesheet font and headerColor; other labels keep their
			// defaults.
			if (!((Node)e.Node.Tag).IsHeader)
			{
				return;
			}

			e.Font = StyleSheet.DefaultFont;
			e.TextColor = headerColor;
		}

		private void treeView_SelectionChanged(object sender, EventArgs e)
		{
			SelectionChanged?.Invoke(ObjectOfNode(treeView.SelectedNode));
		}

		private void treeView_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
			{
				RaiseNodeActivated(treeView.SelectedNode);
				e.Handled = true;
			}
			else if (e.KeyData == Keys.Delete)
			{
				DeletePressed?.Invoke();
				e.Handled = true;
			}
			else if (e.KeyData == Keys.F2)
			{
				RenamePressed?.Invoke();
				e.Handled = true;
			}
			else if (e.KeyData.IsContextMenuKey())
			{
				// Unlike the other keys, the context-menu key leaves Handled false.
				OpenContextMenuFromKeyboard();
			}
		}

		private void OpenContextMenuFromKeyboard()
		{
			TreeNodeAdv node = treeView.SelectedNode;
			if (node == null)
			{
				// With no selection the first root is selected and scrolled into view so the menu
				// has a node; an empty tree shows no menu.
				if (treeView.Root.Children.Count == 0)
				{
					return;
				}

				node = treeView.Root.Children[0];
				node.IsSelected = true;
				treeView.EnsureVisible(node);
			}

			Rectangle nodeBounds = treeView.GetNodeBounds(node);
			// Places the menu at the centre of the node's bounds, shifted back by the horizontal
			// offset and by scrolled rows times RowHeight. Example: bounds Y 180, height 18,
			// scrolled 5 rows of 18 gives 180 + 9 - 90 = 99.
			Point location = new Point(nodeBounds.Location.X + nodeBounds.Width / 2 - treeView.OffsetX, nodeBounds.Location.Y + nodeBounds.Height / 2 - treeView.VScrollBar.Value * treeView.RowHeight);
			ShowContextMenu(SelectedNodes, location);
		}

		private void treeView_NodeMouseDoubleClick(object sender, TreeNodeAdvMouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				RaiseNodeActivated(e.Node);
			}
		}

		private void RaiseNodeActivated(TreeNodeAdv node)
		{
			if (node != null)
			{
				NodeActivated?.Invoke(GetCustomNode(node));
			}
		}

		private static Node GetCustomNode(TreeNodeAdv node)
		{
			return (Node)node.Tag;
		}

		private void dragOverTimer_Tick(object sender, EventArgs e)
		{
			dragOverNode?.Expand();
			dragOverTimer.Stop();
			dragOverNode = null;
		}

		private void treeView_DragOver(object sender, DragEventArgs e)
		{
			// Starts at no drop; only a NodeDragOver subscriber that returns true allows one.
			e.Effect = DragDropEffects.None;
			if (NodeDragOver == null)
			{
				return;
			}

			TreeNodeAdv node = treeView.DropPosition.Node;
			if (node == null)
			{
				dragOverTimer.Stop();
				dragOverNode = null;
				return;
			}
			// Moving onto a different node cancels the pending expansion, and the next check can
			// start a new one for the new node.
			if (dragOverTimer.Enabled && node != dragOverNode)
			{
				dragOverTimer.Stop();
				dragOverNode = null;
			}
			// Expansion is only scheduled for collapsed nodes that already have children.
			if (!dragOverTimer.Enabled && node.Children.Count > 0 && !node.IsExpanded)
			{
				dragOverNode = node;
				dragOverTimer.Start();
			}

			if (treeView.DropPosition.Node != null)
			{
				// The common modifier key chooses Copy over Move, both for the subscriber and for
				// the effect shown.
				bool copy = keysPressedProvider.CommonModifierPressed;
				if (NodeDragOver(GetCustomNode(treeView.DropPosition.Node), (NodePosition)treeView.DropPosition.Position, e.Data, copy))
				{
					e.Effect = (copy ? DragDropEffects.Copy : DragDropEffects.Move);
				}
			}
		}

		private void treeView_DragDrop(object sender, DragEventArgs e)
		{
			dragOverTimer.Stop();
			dragOverNode = null;
			// The timer is stopped first so a pending hover expansion cannot fire after the drop.
			if (NodeDragDrop != null && treeView.DropPosition.Node != null)
			{
				Node target = GetCustomNode(treeView.DropPosition.Node);
				NodeDragDrop(target, (NodePosition)treeView.DropPosition.Position, e.Data, e.Effect == DragDropEffects.Copy);
				// After the subscriber has handled the drop, the object carried in the data is
				// selected.
				SelectedObject = DragDropUtil.GetModelerData(e.Data);
			}
		}

		private void treeView_ItemDrag(object sender, ItemDragEventArgs e)
		{
			TreeNodeAdv[] treeNodes = e.Item as TreeNodeAdv[];
			if (treeNodes == null)
			{
				return;
			}

			List<object> dragObjects = new List<object>();
			foreach (TreeNodeAdv item in treeNodes)
			{
				// Rows that are not Nodes or not draggable are skipped; if none remain, no drag
				// starts.
				if (item.Tag is Node n && n.IsDraggable)
				{
					dragObjects.Add(GetDragDropObject(n));
				}
			}

			if (dragObjects.Count != 0)
			{
				DragDropUtil.DoDragDropModelerByGuid(this, dragObjects, DragDropEffects.Copy | DragDropEffects.Move);
			}
		}

		private object GetDragDropObject(Node node)
		{
			// StartDragNode subscribers may replace DragObject; whatever the args hold after the
			// call is what gets dragged.
			StartDragNodeEventArgs eventArgs = new StartDragNodeEventArgs(node, node.Object);
			StartDragNode?.Invoke(this, eventArgs);
			return eventArgs.DragObject;
		}

		private void treeView_MouseClick(object sender, MouseEventArgs e)
		{
			TreeNodeAdv nodeAt = treeView.GetNodeAt(e.Location);
			if (e.Button == MouseButtons.Right)
			{
				// Right-clicking empty space still raises ContextMenuOpening, with an empty node
				// list.
				IEnumerable<Node> nodes = ((nodeAt != null) ? new Node[] { GetCustomNode(nodeAt) } : Enumerable.Empty<Node>());
				ShowContextMenu(nodes, e.Location);
			}
		}

		private void ShowContextMenu(IEnumerable<Node> nodes, Point location)
		{
			List<MenuItemModel> items = new List<MenuItemModel>();
			ContextMenuOpening(nodes, items);
			// If CreateContextMenu returns null, nothing is shown.
			Menus.MenuUtil.CreateContextMenu(items)?.Show(treeView, location);
		}

		private void UpdateTree()
		{
			// Filtering builds a new list from originalNodes on each call; without search text the
			// originals are used as they are.
			IEnumerable<INode> rootNodes = (HasSearchText ? FilterNodes(originalNodes, SearchText) : originalNodes);

			((NodesTreeModel)treeView.Model).SetRootNodes(rootNodes);
			PerformExpandMagic(rootNodes);
		}

		public void RaiseStructureChanged(object nodeObject)
		{
			((NodesTreeModel)treeView.Model).RaiseStructureChanged(nodeObject);
		}

		private static IList<INode> FilterNodes(IEnumerable<INode> nodes, string lowerText)
		{
			List<INode> result = new List<INode>();
			foreach (INode node in nodes)
			{
				// A node whose label contains the text is kept with its own children unchanged.
				// Example: with text 'ab', roots A > B > 'cab' give a copy of A that holds a copy
				// of B that holds 'cab'.
				if (node.Label.ToLowerInvariant().Contains(lowerText))
				{
					result.Add(node);
					continue;
				}

				// Unexpanded lazy nodes are not searched, so matches inside them are not found.
				IList<INode> filteredChildren = (node.IsUnexpandedLazyNode() ? new List<INode>() : FilterNodes(node.GetChildren(), lowerText));
				if (filteredChildren.Count > 0)
				{
					// Non-matching ancestors appear as shallow copies that get only their filtered
					// children added.
					INode nodeCopy = node.ShallowCopyNode();
					nodeCopy.AddRange(filteredChildren);
					result.Add(nodeCopy);
				}
			}

			return result;
		}

		private void PerformExpandMagic(IEnumerable<INode> nodes)
		{
			// A lone root is expanded first, then top-level nodes flagged InitiallyExpanded, then
			// small filter results, and that last step may also change the selection.
			ExpandSingleNode();
			ExpandInitiallyExpandedNodes(nodes);
			ExpandSufficientlySmallSearchResults(nodes);
		}

		private void ExpandSingleNode()
		{
			if (treeView.Root.Children.Count == 1)
			{
				treeView.Root.Children[0].Expand();
			}
		}

		private void ExpandInitiallyExpandedNodes(IEnumerable<INode> nodes)
		{
			// Only the nodes passed in are checked; InitiallyExpanded on deeper nodes is not read
			// here.
			foreach (INode node in nodes.Where((INode n) => n.InitiallyExpanded))
			{
				ExpandNodeOf(node.Object);
			}
		}

		private void ExpandSufficientlySmallSearchResults(IEnumerable<INode> nodes)
		{
			if (!HasSearchText)
			{
				return;
			}

			List<INode> leafs = new List<INode>();
			CollectLeafs(nodes, leafs);
			// A filter with no matches also passes this check, but then nothing is selected.
			// Example: 30 leaves exceed 25, so nothing is expanded.
			if (leafs.Count <= EXPAND_THRESHOLD)
			{
				SafeExpandAll();
				if (leafs.Count > 0)
				{
					SelectedObject = leafs[0].Object;
				}
			}
		}

		private static void CollectLeafs(IEnumerable<INode> nodes, ICollection<INode> leafs)
		{
			foreach (INode node in nodes)
			{
				// Unexpanded lazy nodes count as leaves, and matched nodes contribute their own
				// leaf descendants.
				if (node.IsUnexpandedLazyNode() || node.GetChildren().Count == 0)
				{
					leafs.Add(node);
				}
				else
				{
					CollectLeafs(node.GetChildren(), leafs);
				}
			}
		}

		public void SelectNextNode()
		{
			treeView.SelectNextVisibleNode();
		}

		public void SelectPreviousNode()
		{
			treeView.SelectPrevVisibleNode();
		}

		private void SearchTextBoxOnTextChanged(object sender, EventArgs e)
		{
			UpdateTree();
		}

		private void ExpandAllButtonOnClick(object sender, EventArgs e)
		{
			ExpandAll();
		}

		private void CollapseAllButtonOnClick(object sender, EventArgs e)
		{
			CollapseAll();
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Up, Down and Escape are taken over only while the filter box has focus.
			if (!searchTextBox.Focused)
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}

			if (keyData == Keys.Up)
			{
				SelectPreviousNode();
				return true;
			}

			if (keyData == Keys.Down)
			{
				SelectNextNode();
				return true;
			}

			if (HasSearchText && keyData == Keys.Escape)
			{
				// Clearing the text raises TextChanged, which rebuilds the unfiltered tree; Escape
				// with no search text goes to the base handler.
				searchTextBox.Text = "";
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		public void SetSelectedNodeByObject(object obj)
		{
			TreeNodeAdv node = FindNodeOf(obj);
			if (node == null)
			{
				treeView.SelectedNode = null;
				return;
			}

			// Unlike the SelectedObject setter, this also marks the node selected and scrolls it
			// into view.
			treeView.SelectedNode = node;
			node.IsSelected = true;
			treeView.EnsureVisible(node);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Controls are added tree view first and search panel last; WinForms docks the last-added
		/// control first, so the panel sits at the top, the toolstrip goes below it and the tree
		/// fills the rest.
		/// </summary>
		private void InitializeComponent()
		{
			this.searchPanel = new System.Windows.Forms.Panel();
			this.filterLabel = new System.Windows.Forms.Label();
			this.searchTextBox = new Zenranix.Modeler.Utility.BetterTextBox();
			this.treeView = new Aga.Controls.Tree.TreeViewAdv();
			this.nodePreIcon = new Aga.Controls.Tree.NodeControls.NodeIcon();
			this.nodeIcon = new Aga.Controls.Tree.NodeControls.NodeIcon();
			this.nodeMarginImage = new Aga.Controls.Tree.NodeControls.NodeIcon();
			this.nodeLabel = new Aga.Controls.Tree.NodeControls.NodeTextBox();
			this.toolStrip = new Zenranix.Modeler.Utility.ToolStripEx();
			this.expandAllButton = new System.Windows.Forms.ToolStripButton();
			this.collapseAllButton = new System.Windows.Forms.ToolStripButton();
			this.searchPanel.SuspendLayout();
			this.toolStrip.SuspendLayout();
			base.SuspendLayout();
			this.searchPanel.Controls.Add(this.filterLabel);
			this.searchPanel.Controls.Add(this.searchTextBox);
			this.searchPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.searchPanel.Location = new System.Drawing.Point(0, 0);
			this.searchPanel.Name = "searchPanel";
			this.searchPanel.Padding = new System.Windows.Forms.Padding(1, 2, 2, 0);
			this.searchPanel.Size = new System.Drawing.Size(546, 26);
			this.searchPanel.TabIndex = 0;
			this.filterLabel.AutoSize = true;
			this.filterLabel.Location = new System.Drawing.Point(4, 8);
			this.filterLabel.Name = "filterLabel";
			this.filterLabel.Size = new System.Drawing.Size(29, 13);
			this.filterLabel.TabIndex = 0;
			this.filterLabel.Text = "Filter";
			this.searchTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.searchTextBox.Location = new System.Drawing.Point(39, 5);
			this.searchTextBox.Name = "searchTextBox";
			this.searchTextBox.Size = new System.Drawing.Size(502, 20);
			this.searchTextBox.TabIndex = 1;
			this.searchTextBox.TextChanged += new System.EventHandler(SearchTextBoxOnTextChanged);
			this.treeView.BackColor = System.Drawing.SystemColors.Window;
			this.treeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.treeView.DefaultToolTipProvider = null;
			this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView.DragDropMarkColor = System.Drawing.Color.Gray;
			this.treeView.DragDropMarkWidth = 1f;
			this.treeView.LineColor = System.Drawing.SystemColors.ControlDark;
			this.treeView.Location = new System.Drawing.Point(0, 51);
			this.treeView.Model = null;
			this.treeView.Name = "treeView";
			this.treeView.NodeControls.Add(this.nodePreIcon);
			this.treeView.NodeControls.Add(this.nodeIcon);
			this.treeView.NodeControls.Add(this.nodeMarginImage);
			this.treeView.NodeControls.Add(this.nodeLabel);
			this.treeView.RowHeight = 18;
			this.treeView.SelectedNode = null;
			this.treeView.Size = new System.Drawing.Size(546, 360);
			this.treeView.TabIndex = 2;
			this.treeView.Text = "treeView";
			this.treeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(treeView_ItemDrag);
			this.treeView.NodeMouseDoubleClick += new System.EventHandler<Aga.Controls.Tree.TreeNodeAdvMouseEventArgs>(treeView_NodeMouseDoubleClick);
			this.treeView.SelectionChanged += new System.EventHandler(treeView_SelectionChanged);
			this.treeView.DragDrop += new System.Windows.Forms.DragEventHandler(treeView_DragDrop);
			this.treeView.DragOver += new System.Windows.Forms.DragEventHandler(treeView_DragOver);
			this.treeView.KeyDown += new System.Windows.Forms.KeyEventHandler(treeView_KeyDown);
			this.treeView.MouseClick += new System.Windows.Forms.MouseEventHandler(treeView_MouseClick);
			this.nodePreIcon.DataPropertyName = "PreIcon";
			this.nodePreIcon.LeftMargin = 0;
			this.nodePreIcon.ParentColumn = null;
			this.nodeIcon.DataPropertyName = "Icon";
			this.nodeIcon.FixedSize = new System.Drawing.Size(16, 16);
			this.nodeIcon.LeftMargin = 0;
			this.nodeIcon.ParentColumn = null;
			this.nodeMarginImage.DataPropertyName = "MarginImage";
			this.nodeMarginImage.LeftMargin = 0;
			this.nodeMarginImage.ParentColumn = null;
			this.nodeLabel.DataPropertyName = "ViewLabel";
			this.nodeLabel.EditEnabled = false;
			this.nodeLabel.IncrementalSearchEnabled = true;
			this.nodeLabel.LeftMargin = 0;
			this.nodeLabel.ParentColumn = null;
			this.nodeLabel.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[2] { this.expandAllButton, this.collapseAllButton });
			this.toolStrip.Location = new System.Drawing.Point(0, 26);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.TabIndex = 1;
			this.toolStrip.Text = "toolStrip";
			this.expandAllButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.expandAllButton.Name = "expandAllButton";
			this.expandAllButton.Size = new System.Drawing.Size(86, 20);
			this.expandAllButton.Text = "Expand All";
			this.expandAllButton.Click += new System.EventHandler(ExpandAllButtonOnClick);
			this.collapseAllButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.collapseAllButton.Name = "collapseAllButton";
			this.collapseAllButton.Size = new System.Drawing.Size(93, 20);
			this.collapseAllButton.Text = "Collapse All";
			this.collapseAllButton.Click += new System.EventHandler(CollapseAllButtonOnClick);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.treeView);
			base.Controls.Add(this.toolStrip);
			base.Controls.Add(this.searchPanel);
			base.Name = "Tree";
			base.Size = new System.Drawing.Size(546, 411);
			this.searchPanel.ResumeLayout(false);
			this.searchPanel.PerformLayout();
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
