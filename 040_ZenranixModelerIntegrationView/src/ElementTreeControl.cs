/*
 * A WinForms control that shows element nodes as a multi-column tree, with a filter box above and
 * a toolbar for expand, collapse, check, uncheck and refresh. The constructor stores the mapping
 * type, the checkbox flag, the refresh callback and three per-node edit predicates, then builds
 * the controls. SetVisibilities fits columns, headers, buttons and edit rules to those settings.
 * CreateTreeView binds a TreeViewModel through a CheckedTreeView wrapper, and RemoveTreeView
 * unbinds it. The toolbar and filter handlers act on that wrapper, so they only do work while a
 * tree is bound.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using JetBrains.Annotations;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.View
{
	public class ElementTreeControl : UserControl
	{
		/// <summary>
		/// Not readonly because CreateTreeView replaces it; SetVisibilities reads it to pick which
		/// columns show.
		/// </summary>
		private MappingType mappingType;
		private readonly bool showCheckboxes;
		private readonly Action refreshAction;
		/// <summary>
		/// Asked per node whether its cell may be edited; a null predicate leaves that column
		/// read-only.
		/// </summary>
		private readonly Func<TreeNodeAdv, bool> exposedNameEditable;
		private readonly Func<TreeNodeAdv, bool> exposedItemNameEditable;
		private readonly Func<TreeNodeAdv, bool> exampleEditable;
		private IContainer components;
		public TreeViewAdv trvElements;
		private TreeColumn colName;
		private TreeColumn colOriginalValue;
		private TreeColumn colType;
		private TreeColumn colOccurrence;
		private TreeColumn colNillable;
		private TreeColumn colExposedName;
		private TreeColumn colExposedItemName;
		private TreeColumn colExample;
		private TreeColumn colDocumentation;
		private NodeTransparencyCheckBox nodeIsChecked;
		private NodeIcon nodeImage;
		private NodeTextBox nodeName;
		private NodeTextBox nodeOriginalValue;
		private NodeIcon nodeSupported;
		private NodeTextBox nodeType;
		private NodeTextBox nodeOccurrence;
		private NodeTextBoxWithDefault nodeExposedName;
		private NodeTextBoxWithDefault nodeExposedItemName;
		private NodeTransparencyCheckBox nodeNillable;
		private NodeTextBox nodeExample;
		private NodeTextBox nodeDocumentation;
		private TreeColumn colNamespace;
		private NodeTextBox nodeNamespace;
		private ToolStripEx toolStrip;
		private ToolStripButton btnExpandAll;
		private ToolStripButton btnCollapseAll;
		private ToolStripButton btnCheckAll;
		private ToolStripButton btnUncheckAll;
		private Panel panel2;
		private Label label1;
		public BetterTextBox TxtSearch;
		private ToolStripButton btnRefresh;

		/// <summary>
		/// SetVisibilities runs here with no tree bound yet, so expand, collapse, check and uncheck
		/// start disabled.
		/// </summary>
		public ElementTreeControl(MappingType mappingType = MappingType.EntityToElement, bool showCheckboxes = true, Action refreshAction = null,
			[CanBeNull]Func<TreeNodeAdv, bool> exposedNameEditable = null, [CanBeNull] Func<TreeNodeAdv, bool> exposedItemNameEditable = null, [CanBeNull]Func<TreeNodeAdv, bool> exampleEditable = null)
		{
			this.mappingType = mappingType;
			this.showCheckboxes = showCheckboxes;
			this.refreshAction = refreshAction;
			this.exposedNameEditable = exposedNameEditable;
			this.exposedItemNameEditable = exposedItemNameEditable;
			this.exampleEditable = exampleEditable;

			InitializeComponent();
			btnCollapseAll.Image = Icons.CollapseAll;
			btnExpandAll.Image = Icons.ExpandAll;
			btnRefresh.Image = Icons.Refresh;
			btnCheckAll.Image = Icons.CheckAll;
			btnUncheckAll.Image = Icons.UncheckAll;
			nodeIsChecked.ToolTipProvider	= new CheckToolTipProvider<ElementNode, ElementNodeView>();
			nodeSupported.ToolTipProvider	= new SupportToolTipProvider();
			nodeNillable.ToolTipProvider	= new NillableElementToolTipProvider();
			SetVisibilities();

		}

		public CheckedTreeView<ElementNode, ElementNodeView>	ElementTreeView	{ get; private set; }

		public void CreateTreeView(TreeViewModel<ElementNode> elementTree, MappingType newMappingType)
		{
			mappingType = newMappingType;

			// Wraps the model around the existing trvElements, whose node controls are already
			// configured.
			ElementTreeView = new CheckedTreeView<ElementNode, ElementNodeView>(elementTree, trvElements);

			// Without checkboxes the check control is taken off the tree, so the Name column
			// starts with the icons.
			if (!showCheckboxes)
			{
				trvElements.NodeControls.Remove(nodeIsChecked);
			}

			SetVisibilities();
		}
		
		/// <summary>
		/// Can be called repeatedly; it rereads the mapping type, the bound view and the refresh
		/// callbacks each time.
		/// </summary>
		public void SetVisibilities()
		{
			var hasStructure = ElementTreeView != null;
			btnExpandAll	.Enabled	= hasStructure;
			btnCollapseAll	.Enabled	= hasStructure;
			btnCheckAll		.Enabled	= hasStructure;
			btnUncheckAll	.Enabled	= hasStructure;
			btnCheckAll		.Visible	= showCheckboxes;
			btnUncheckAll	.Visible	= showCheckboxes;

			// For example, Operation shows the exposed name and item name, example and
			// documentation columns, with the headers "External Name" and "Type". ElementToEntity
			// shows "Custom Name" and Nillable. EntityToElement shows Namespace and Nillable.
			var browser		= mappingType == MappingType.EntityToElement;
			var parameter	= mappingType == MappingType.ElementToEntity;
			var operation	= mappingType == MappingType.Operation;
			colNamespace		.IsVisible	= browser;
			colExposedName		.IsVisible	= operation || parameter;
			colExposedItemName	.IsVisible	= operation;
			colExposedName	.Header			= operation	? "External Name"   : "Custom Name";
			colType			.Header			= operation	? "Type"			: "Primitive Type";

			// Edit is switched on only when a predicate exists; the predicate then decides per
			// node.
			nodeExposedName.EditEnabled  = exposedNameEditable != null;
			if (exposedNameEditable != null)
			{
				nodeExposedName.IsEditEnabledValueNeeded += (_, args) => args.Value = exposedNameEditable(args.Node);
			}

			nodeExposedItemName.EditEnabled  = exposedItemNameEditable != null;
			if (exposedItemNameEditable != null)
			{
				nodeExposedItemName.IsEditEnabledValueNeeded += (_, args) => args.Value = exposedItemNameEditable(args.Node);
			}

			// The original value column appears only for ElementToEntity trees shown without
			// checkboxes.
			colOriginalValue.IsVisible  = parameter && !showCheckboxes;
			colNillable.IsVisible       = browser || parameter;

			nodeExample.EditEnabled  = exampleEditable != null;
			if (exampleEditable != null)
			{
				nodeExample.IsEditEnabledValueNeeded += (_, args) => args.Value = exampleEditable(args.Node);
			}

			colExample		.IsVisible	= operation;
			colDocumentation.IsVisible	= operation;
			btnRefresh.Visible			= refreshAction != null;
			// The refresh button's enabled state is overwritten only when RefreshEnabled is set;
			// otherwise it keeps whatever EnableRefresh last set.
			if (RefreshEnabled != null)
			{
				btnRefresh.Enabled	= RefreshEnabled();
			}

			if (RefreshToolTipText != null)
			{
				btnRefresh.ToolTipText = RefreshToolTipText();
			}
		}

		/// <summary>
		/// Clears the binding and disables the tree buttons; the refresh button's state is left as
		/// it was.
		/// </summary>
		public void RemoveTreeView()
		{
			ElementTreeView  = null;
			trvElements.Model = null;
			btnExpandAll	.Enabled	= false;
			btnCollapseAll	.Enabled	= false;
			btnCheckAll		.Enabled	= false;
			btnUncheckAll	.Enabled	= false;
		}

		public TreeNodeAdv	Root	=> trvElements.Root;

		public Func<bool>	RefreshEnabled		{ get; set; }
		public Func<string>	RefreshToolTipText	{ get; set; }

		/// <summary>
		/// Names the data property the exposed-name cell binds to; InitializeComponent sets only
		/// its default property.
		/// </summary>
		public string ExposedNameProperty
		{
			get => nodeExposedName.DataPropertyName;
			set => nodeExposedName.DataPropertyName = value;
		}

		public string ExposedItemNameProperty
		{
			get => nodeExposedItemName.DataPropertyName;
			set => nodeExposedItemName.DataPropertyName = value;
		}

		/// <summary>
		/// Wired only to btnRefresh, which is hidden when refreshAction is null. Rerunning
		/// SetVisibilities re-evaluates RefreshEnabled and the tooltip after the refresh.
		/// </summary>
		private void Refresh(object sender, EventArgs e)
		{
			refreshAction();
			SetVisibilities();
		}

		public void EnableRefresh(bool enabled) => btnRefresh.Enabled = enabled;

		/// <summary>
		/// Reached only when a view is bound, since these buttons are disabled while
		/// ElementTreeView is null.
		/// </summary>
		private void CollapseAll(object sender, EventArgs e)
		{
			ElementTreeView.CollapseAll();
		}

		private void ExpandAll(object sender, EventArgs e)
		{
			ElementTreeView.ExpandAll();
		}

		private void CheckAll(object sender, EventArgs e)
		{
			ElementTreeView.CheckAllVisible();
		}

		private void UncheckAll(object sender, EventArgs e)
		{
			ElementTreeView.UncheckAllVisible();
		}

		/// <summary>
		/// Text can change before any tree is bound, hence the early return.
		/// </summary>
		private void Filter(object sender, EventArgs e)
		{
			if (ElementTreeView == null)
			{
				return;
			}

			ElementTreeView.CheckedTree.Filter(TxtSearch.Text);
			// Tells the tree to redraw its structure after filtering.
			ElementTreeView.RaiseStructureChanged();
		}

		/// <summary>
		/// The checkbox is editable only for nodes whose Tag is an ElementNodeView that allows
		/// switching; any other tag gives false.
		/// </summary>
		private void IsCheckedEnabledValueNeeded(object sender, NodeControlValueEventArgs e)
		{
			var node = e.Node.Tag as ElementNodeView;
			e.Value = node != null && node.Node.CanSwitchCheckState();
		}

		private void NillableEnabledValueNeeded(object sender, NodeControlValueEventArgs e)
		{
			var node = e.Node.Tag as ElementNodeView;
			e.Value = node != null && node.Node.CanSetNillable();
		}

		/// <summary>
		/// Enter or Ctrl+Enter in the filter box moves focus to the tree and is marked handled, so
		/// it goes no further.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (TxtSearch.Focused)
			{
				switch (keyData)
				{
					case Keys.Return | Keys.Control:
					case Keys.Return:
						trvElements.Focus();
						return true;
				}
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The checkbox, both icons and the name control all take colName as their parent, so they
		/// share the first column.
		/// </summary>
		private void InitializeComponent()
		{
			trvElements = new Aga.Controls.Tree.TreeViewAdv();
			colName = new Aga.Controls.Tree.TreeColumn();
			colOriginalValue = new Aga.Controls.Tree.TreeColumn();
			colType = new Aga.Controls.Tree.TreeColumn();
			colOccurrence = new Aga.Controls.Tree.TreeColumn();
			colNillable = new Aga.Controls.Tree.TreeColumn();
			colExposedName = new Aga.Controls.Tree.TreeColumn();
			colExposedItemName = new Aga.Controls.Tree.TreeColumn();
			colExample = new Aga.Controls.Tree.TreeColumn();
			colDocumentation = new Aga.Controls.Tree.TreeColumn();
			colNamespace = new Aga.Controls.Tree.TreeColumn();
			nodeIsChecked = new Zenranix.Modeler.Integration.View.NodeTransparencyCheckBox();
			nodeImage = new Aga.Controls.Tree.NodeControls.NodeIcon();
			nodeSupported = new Aga.Controls.Tree.NodeControls.NodeIcon();
			nodeName = new Aga.Controls.Tree.NodeControls.NodeTextBox();
			nodeOriginalValue = new Aga.Controls.Tree.NodeControls.NodeTextBox();
			nodeType = new Aga.Controls.Tree.NodeControls.NodeTextBox();
			nodeOccurrence = new Aga.Controls.Tree.NodeControls.NodeTextBox();
			nodeNillable = new Zenranix.Modeler.Integration.View.NodeTransparencyCheckBox();
			nodeExposedName = new Zenranix.Modeler.Integration.View.NodeTextBoxWithDefault();
			nodeExposedItemName = new Zenranix.Modeler.Integration.View.NodeTextBoxWithDefault();
			nodeExample = new Aga.Controls.Tree.NodeControls.NodeTextBox();
			nodeDocumentation = new Aga.Controls.Tree.NodeControls.NodeTextBox();
			nodeNamespace = new Aga.Controls.Tree.NodeControls.NodeTextBox();
			toolStrip = new Zenranix.Modeler.Utility.ToolStripEx();
			btnExpandAll = new System.Windows.Forms.ToolStripButton();
			btnCollapseAll = new System.Windows.Forms.ToolStripButton();
			btnCheckAll = new System.Windows.Forms.ToolStripButton();
			btnUncheckAll = new System.Windows.Forms.ToolStripButton();
			btnRefresh = new System.Windows.Forms.ToolStripButton();
			panel2 = new System.Windows.Forms.Panel();
			label1 = new System.Windows.Forms.Label();
			TxtSearch = new Zenranix.Modeler.Utility.BetterTextBox();
			toolStrip.SuspendLayout();
			panel2.SuspendLayout();
			SuspendLayout();
			// 
			// trvElements
			// 
			trvElements.BackColor = System.Drawing.SystemColors.Window;
			trvElements.Columns.Add(colName);
			trvElements.Columns.Add(colOriginalValue);
			trvElements.Columns.Add(colType);
			trvElements.Columns.Add(colOccurrence);
			trvElements.Columns.Add(colNillable);
			trvElements.Columns.Add(colExposedName);
			trvElements.Columns.Add(colExposedItemName);
			trvElements.Columns.Add(colExample);
			trvElements.Columns.Add(colDocumentation);
			trvElements.Columns.Add(colNamespace);
			trvElements.DefaultToolTipProvider = null;
			trvElements.Dock = System.Windows.Forms.DockStyle.Fill;
			trvElements.DragDropMarkColor = System.Drawing.Color.Black;
			trvElements.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			trvElements.FullRowSelect = true;
			trvElements.LineColor = System.Drawing.SystemColors.ControlDark;
			trvElements.LoadOnDemand = true;
			trvElements.Location = new System.Drawing.Point(0, 105);
			trvElements.Margin = new System.Windows.Forms.Padding(0);
			trvElements.Model = null;
			trvElements.Name = "trvElements";
			trvElements.NodeControls.Add(nodeIsChecked);
			trvElements.NodeControls.Add(nodeImage);
			trvElements.NodeControls.Add(nodeSupported);
			trvElements.NodeControls.Add(nodeName);
			trvElements.NodeControls.Add(nodeOriginalValue);
			trvElements.NodeControls.Add(nodeType);
			trvElements.NodeControls.Add(nodeOccurrence);
			trvElements.NodeControls.Add(nodeNillable);
			trvElements.NodeControls.Add(nodeExposedName);
			trvElements.NodeControls.Add(nodeExposedItemName);
			trvElements.NodeControls.Add(nodeExample);
			trvElements.NodeControls.Add(nodeDocumentation);
			trvElements.NodeControls.Add(nodeNamespace);
			trvElements.SelectedNode = null;
			trvElements.SelectionMode = Aga.Controls.Tree.TreeSelectionMode.Multi;
			trvElements.ShowNodeToolTips = true;
			trvElements.Size = new System.Drawing.Size(1536, 1030);
			trvElements.TabIndex = 4;
			trvElements.UseColumns = true;
			// 
			// colName
			// 
			colName.Header = "Name";
			colName.SortOrder = System.Windows.Forms.SortOrder.None;
			colName.TooltipText = null;
			colName.Width = 290;
			// 
			// colOriginalValue
			// 
			colOriginalValue.Header = "Value";
			colOriginalValue.SortOrder = System.Windows.Forms.SortOrder.None;
			colOriginalValue.TooltipText = null;
			colOriginalValue.Width = 110;
			// 
			// colType
			// 
			colType.Header = "Primitive Type";
			colType.SortOrder = System.Windows.Forms.SortOrder.None;
			colType.TooltipText = null;
			colType.Width = 120;
			// 
			// colOccurrence
			// 
			colOccurrence.Header = "Occurrence";
			colOccurrence.SortOrder = System.Windows.Forms.SortOrder.None;
			colOccurrence.TooltipText = null;
			colOccurrence.Width = 70;
			// 
			// colNillable
			// 
			colNillable.Header = "Nillable";
			colNillable.SortOrder = System.Windows.Forms.SortOrder.None;
			colNillable.TooltipText = null;
			// 
			// colExposedName
			// 
			colExposedName.Header = "Custom Name";
			colExposedName.SortOrder = System.Windows.Forms.SortOrder.None;
			colExposedName.TooltipText = null;
			colExposedName.Width = 140;
			// 
			// colExposedItemName
			// 
			colExposedItemName.Header = "External Single Item Name";
			colExposedItemName.SortOrder = System.Windows.Forms.SortOrder.None;
			colExposedItemName.TooltipText = null;
			colExposedItemName.Width = 140;
			// 
			// colExample
			// 
			colExample.Header = "Example value";
			colExample.SortOrder = System.Windows.Forms.SortOrder.None;
			colExample.TooltipText = null;
			colExample.Width = 100;
			// 
			// colDocumentation
			// 
			colDocumentation.Header = "Public Documentation";
			colDocumentation.SortOrder = System.Windows.Forms.SortOrder.None;
			colDocumentation.TooltipText = null;
			colDocumentation.Width = 140;
			// 
			// colNamespace
			// 
			colNamespace.Header = "Namespace";
			colNamespace.SortOrder = System.Windows.Forms.SortOrder.None;
			colNamespace.TooltipText = null;
			colNamespace.Width = 220;
			// 
			// nodeIsChecked
			// 
			nodeIsChecked.DataPropertyName = "IsChecked";
			nodeIsChecked.LeftMargin = 0;
			nodeIsChecked.ParentColumn = colName;
			nodeIsChecked.IsEditEnabledValueNeeded += IsCheckedEnabledValueNeeded;
			// 
			// nodeImage
			// 
			nodeImage.DataPropertyName = "Image";
			nodeImage.FixedSize = new System.Drawing.Size(16, 16);
			nodeImage.LeftMargin = 1;
			nodeImage.ParentColumn = colName;
			// 
			// nodeSupported
			// 
			nodeSupported.DataPropertyName = "SupportedImage";
			nodeSupported.FixedSize = new System.Drawing.Size(16, 16);
			nodeSupported.LeftMargin = 0;
			nodeSupported.ParentColumn = colName;

			// 
			// nodeName
			// 
			nodeName.DataPropertyName = "Name";
			nodeName.EditEnabled = false;
			nodeName.IncrementalSearchEnabled = true;
			nodeName.LeftMargin = 3;
			nodeName.ParentColumn = colName;
			nodeName.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			// 
			// nodeOriginalValue
			// 
			nodeOriginalValue.DataPropertyName = "OriginalValue";
			nodeOriginalValue.EditEnabled = false;
			nodeOriginalValue.IncrementalSearchEnabled = true;
			nodeOriginalValue.LeftMargin = 3;
			nodeOriginalValue.ParentColumn = colOriginalValue;
			nodeOriginalValue.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			// 
			// nodeType
			// 
			nodeType.DataPropertyName = "Type";
			nodeType.EditEnabled = false;
			nodeType.IncrementalSearchEnabled = true;
			nodeType.LeftMargin = 3;
			nodeType.ParentColumn = colType;
			nodeType.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			// 
			// nodeOccurrence
			// 
			nodeOccurrence.DataPropertyName = "Occurrence";
			nodeOccurrence.EditEnabled = false;
			nodeOccurrence.IncrementalSearchEnabled = true;
			nodeOccurrence.LeftMargin = 3;
			nodeOccurrence.ParentColumn = colOccurrence;
			nodeOccurrence.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			// 
			// nodeNillable
			// 
			nodeNillable.DataPropertyName = "Nillable";
			nodeNillable.EditEnabled = false;
			nodeNillable.LeftMargin = 0;
			nodeNillable.ParentColumn = colNillable;
			nodeNillable.IsEditEnabledValueNeeded += NillableEnabledValueNeeded;
			// 
			// nodeExposedName
			// 
			nodeExposedName.DefaultDataPropertyName = "DefaultExternalName";
			nodeExposedName.EditEnabled = false;
			nodeExposedName.EditOnClick = true;
			nodeExposedName.IncrementalSearchEnabled = true;
			nodeExposedName.LeftMargin = 3;
			nodeExposedName.ParentColumn = colExposedName;
			// 
			// nodeExposedItemName
			// 
			nodeExposedItemName.DefaultDataPropertyName = "DefaultExternalItemName";
			nodeExposedItemName.EditEnabled = false;
			nodeExposedItemName.EditOnClick = true;
			nodeExposedItemName.IncrementalSearchEnabled = true;
			nodeExposedItemName.LeftMargin = 3;
			nodeExposedItemName.ParentColumn = colExposedItemName;
			// 
			// nodeExample
			// 
			nodeExample.DataPropertyName = "Example";
			nodeExample.EditEnabled = true;
			nodeExample.EditOnClick = true;
			nodeExample.IncrementalSearchEnabled = true;
			nodeExample.LeftMargin = 3;
			nodeExample.ParentColumn = colExample;
			nodeExample.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			// 
			// nodeDocumentation
			// 
			nodeDocumentation.DataPropertyName = "Documentation";
			nodeDocumentation.EditEnabled = true;
			nodeDocumentation.EditOnClick = true;
			nodeDocumentation.IncrementalSearchEnabled = true;
			nodeDocumentation.LeftMargin = 3;
			nodeDocumentation.ParentColumn = colDocumentation;
			nodeDocumentation.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			// 
			// nodeNamespace
			// 
			nodeNamespace.DataPropertyName = "Namespace";
			nodeNamespace.EditEnabled = false;
			nodeNamespace.IncrementalSearchEnabled = true;
			nodeNamespace.LeftMargin = 3;
			nodeNamespace.ParentColumn = colNamespace;
			nodeNamespace.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			// 
			// toolStrip
			// 
			toolStrip.ClickThrough = true;
			toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { btnExpandAll, btnCollapseAll, btnCheckAll, btnUncheckAll, btnRefresh });
			toolStrip.Location = new System.Drawing.Point(0, 50);
			toolStrip.Name = "toolStrip";
			toolStrip.SuppressHighlighting = false;
			toolStrip.TabIndex = 3;
			toolStrip.Text = "toolStrip1";
			// 
			// btnExpandAll
			// 
			btnExpandAll.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnExpandAll.Name = "btnExpandAll";
			btnExpandAll.Size = new System.Drawing.Size(127, 36);
			btnExpandAll.Text = "Expand all";
			btnExpandAll.ToolTipText = "Expand all nodes unless the node is a duplicate of one of its ancestors, or the number of expanded nodes is too large";
			btnExpandAll.Click += ExpandAll;
			// 
			// btnCollapseAll
			// 
			btnCollapseAll.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnCollapseAll.Name = "btnCollapseAll";
			btnCollapseAll.Size = new System.Drawing.Size(140, 36);
			btnCollapseAll.Text = "Collapse all";
			btnCollapseAll.ToolTipText = "Collapse all nodes";
			btnCollapseAll.Click += CollapseAll;
			// 
			// btnCheckAll
			// 
			btnCheckAll.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnCheckAll.Name = "btnCheckAll";
			btnCheckAll.Size = new System.Drawing.Size(115, 36);
			btnCheckAll.Text = "Check all";
			btnCheckAll.ToolTipText = "Check all expanded nodes and visible leaf nodes";
			btnCheckAll.Click += CheckAll;
			// 
			// btnUncheckAll
			// 
			btnUncheckAll.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnUncheckAll.Name = "btnUncheckAll";
			btnUncheckAll.Size = new System.Drawing.Size(141, 36);
			btnUncheckAll.Text = "Uncheck all";
			btnUncheckAll.ToolTipText = "Uncheck all expanded nodes and visible leaf nodes";
			btnUncheckAll.Click += UncheckAll;
			// 
			// btnRefresh
			// 
			btnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnRefresh.Name = "btnRefresh";
			btnRefresh.Size = new System.Drawing.Size(98, 36);
			btnRefresh.Text = "Refresh";
			btnRefresh.ToolTipText = "Refresh the structure";
			btnRefresh.Click += Refresh;
			// 
			// panel2
			// 
			panel2.Controls.Add(label1);
			panel2.Controls.Add(TxtSearch);
			panel2.Dock = System.Windows.Forms.DockStyle.Top;
			panel2.Location = new System.Drawing.Point(0, 0);
			panel2.Margin = new System.Windows.Forms.Padding(0);
			panel2.Name = "panel2";
			panel2.Size = new System.Drawing.Size(1536, 50);
			panel2.TabIndex = 0;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(6, 12);
			label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(60, 25);
			label1.TabIndex = 1;
			label1.Text = "&Filter";
			// 
			// TxtSearch
			// 
			TxtSearch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			TxtSearch.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			TxtSearch.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
			TxtSearch.Location = new System.Drawing.Point(76, 6);
			TxtSearch.Margin = new System.Windows.Forms.Padding(6);
			TxtSearch.Name = "TxtSearch";
			TxtSearch.Size = new System.Drawing.Size(1450, 31);
			TxtSearch.TabIndex = 2;
			TxtSearch.TextChanged += Filter;
			// 
			// ElementTreeControl
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(trvElements);
			Controls.Add(toolStrip);
			Controls.Add(panel2);
			Margin = new System.Windows.Forms.Padding(6);
			Name = "ElementTreeControl";
			Size = new System.Drawing.Size(1536, 1135);
			toolStrip.ResumeLayout(false);
			toolStrip.PerformLayout();
			panel2.ResumeLayout(false);
			panel2.PerformLayout();
			ResumeLayout(false);
			PerformLayout();

		}
	}
}
