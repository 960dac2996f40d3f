/*
 * Shows a dialog where the user picks which attributes and associations of one data entity to
 * include, and edits each member's optional, nillable, exposed-name and exposed-item-name settings
 * in a column tree. The constructor hides the columns and buttons that the entity's NodeSettings
 * flags do not allow. It then attaches tooltip providers and wraps the entity node in a
 * CheckedTree bound to trvMembers. Whether a cell can be edited is decided on demand by
 * IsEditEnabledValueNeeded handlers, which ask the member node behind the row. Bulk buttons change
 * values through the root nodes and then redraw the tree. OK closes with DialogResult.OK only when
 * the entity node validates.
 */
using System;
using System.Collections.Generic;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Size = System.Drawing.Size;

namespace Zenranix.Modeler.Integration.View
{
    public class DataMemberForm : ModelerForm
    {
        /// <summary>
        /// InitTree, ValidateForm and RefreshDataMember all go through this node, so every change
        /// made in the tree acts on the nodes reached from it.
        /// </summary>
        private readonly DataEntityNode dataEntityNode;

		public DataMemberForm(DataEntityNode dataEntityNode)
		{
            this.dataEntityNode = dataEntityNode;
			// InitializeComponent must run first because every following line uses controls it
			// creates.
			InitializeComponent();
			AssignIconsToButtons();

			// Each hidden column's width is taken off the form so no blank space is left. For
			// example, with none of the three flags set, the width drops by 80 + 160 + 160 = 400
			// pixels. The Nillable column is not tied to any flag and stays visible.
			if (!dataEntityNode.NodeSettings.HasFlag(NodeSettings.OptionalEditable))
			{
				colIsOptional.IsVisible = false;
				Width -= colIsOptional.Width;

				btnAllOptional.Visible = false;
				btnAllNonOptional.Visible = false;
			}
			if (!dataEntityNode.NodeSettings.HasFlag(NodeSettings.ExposedNameEditable))
			{
				colExposedName.IsVisible = false;
				Width -= colExposedName.Width;
			}
			if (!dataEntityNode.NodeSettings.HasFlag(NodeSettings.ExposedItemNameEditable))
			{
				colExposedItemName.IsVisible = false;
				Width -= colExposedItemName.Width;
			}

			nodeSupported.ToolTipProvider = new SupportToolTipProvider<DataMemberNode, DataMemberNodeView>();
			nodeIsChecked.ToolTipProvider = new CheckToolTipProvider<DataMemberNode, DataMemberNodeView>();
			nodeIsOptional.ToolTipProvider = new OptionalToolTipProvider();
			nodeIsNillable.ToolTipProvider = new NillableMemberToolTipProvider();
			nodeExposedName.ToolTipProvider = new ExposedNameToolTipProvider();
			nodeExposedItemName.ToolTipProvider = new ExposedItemNameToolTipProvider();
			InitTree();

            // This replaces the placeholder title that InitializeComponent assigned.
            Text = "Select attributes and associations for entity '" + dataEntityNode.DataEntity.Entity.FullName + "'";
		}

		private void AssignIconsToButtons()
		{
			btnExpandAll.Image = Icons.ExpandAll;
			btnCollapseAll.Image = Icons.CollapseAll;
			btnCheckAll.Image = Icons.CheckAll;
			btnUncheckAll.Image = Icons.UncheckAll;
			btnAllOptional.Image = Icons.CheckAll;
			btnAllNonOptional.Image = Icons.UncheckAll;
			btnAllNillable.Image = Icons.CheckAll;
			btnAllNonNillable.Image = Icons.UncheckAll;
			btnEditDocumentation.Image = Icons.Edit;
		}

		/// <summary>
		/// Assigned in InitTree from the constructor, so CurrentSelection and the button handlers
		/// can rely on it afterwards.
		/// </summary>
		private CheckedTreeView<DataMemberNode, DataMemberNodeView> DataMemberTreeView { get; set; }

		private Action<IDataMember> editDocumentation;
		/// <summary>
		/// Assigning a callback shows the separator and the edit button, and assigning null hides
		/// them. EnableButtons then matches the button's enabled state to the current selection.
		/// </summary>
		public Action<IDataMember> EditDocumentation
		{
			get => editDocumentation;
			set
			{
				editDocumentation = value;
				var visible = value != null;
				sepEdit.Visible = visible;
				btnEditDocumentation.Visible = visible;
				EnableButtons();
			}
		}

		public void RefreshDataMember()
		{
			dataEntityNode.RefreshDataMember();
		}

		private void InitTree()
		{
			// The CheckedTreeView binds the checked tree to trvMembers, and its SelectionChanged
			// event keeps the edit button in step with the selection.
			var dataMemberTree = new CheckedTree<DataMemberNode>(dataEntityNode);
			DataMemberTreeView = new CheckedTreeView<DataMemberNode, DataMemberNodeView>(dataMemberTree, trvMembers);
			DataMemberTreeView.SelectionChanged += DataMemberTreeView_SelectionChanged;
		}

		/// <summary>
		/// Returns a node only when exactly one row is selected. Zero or several rows, which
		/// MultiSameParent mode allows, give null, and so does a null SelectedNodes because null
		/// compared with 1 is false.
		/// </summary>
		private DataMemberNode CurrentSelection =>
			DataMemberTreeView.SelectedNodes?.Count == 1 ? (DataMemberNode)DataMemberTreeView.SelectedNodes.Single().UntypedNode : null;

		private void EnableButtons()
		{
			// A null selection makes both type tests false, so the button is disabled.
			var isDataMemberNode = CurrentSelection?.DataMember is DataAttribute || CurrentSelection?.DataMember is DataAssociation;

			btnEditDocumentation.Enabled = isDataMemberNode;
			btnEditDocumentation.ToolTipText = isDataMemberNode ? "Edit the documentation of the current selection" :
				"Select one attribute or association";
		}

		private void DataMemberTreeView_SelectionChanged(object sender, EventArgs e)
		{
			EnableButtons();
		}

		private void nodeIsChecked_IsEditEnabledValueNeeded(object sender, NodeControlValueEventArgs e)
		{
			// The tree raises this event for each cell to decide whether it can be edited. A row
			// whose Tag is not a DataMemberNodeView stays read-only.
			e.Value = e.Node.Tag is DataMemberNodeView node && node.Node.CanSwitchCheckState(null);
		}

		private void nodeIsOptional_IsEditEnabledValueNeeded(object sender, NodeControlValueEventArgs e)
		{
			// The checkbox is editable only when the node's CanSetIsOptional result reports
			// Successful. The next three handlers follow the same pattern.
			e.Value = e.Node.Tag is DataMemberNodeView node && node.Node.CanSetIsOptional.Successful;
		}

		private void nodeIsNillable_IsEditEnabledValueNeeded(object sender, NodeControlValueEventArgs e)
		{
			e.Value = e.Node.Tag is DataMemberNodeView node && node.Node.CanSetIsNillable.Successful;
		}

		private void nodeExposedName_IsEditEnabledValueNeeded(object sender, NodeControlValueEventArgs e)
		{
			e.Value = e.Node.Tag is DataMemberNodeView node && node.Node.CanSetExposedName.Successful;
		}


        private void nodeExposedItemName_IsEditEnabledValueNeeded(object sender, NodeControlValueEventArgs e)
        {
            e.Value = e.Node.Tag is DataMemberNodeView node && node.Node.CanSetExposedItemName.Successful;
        }


		private bool ValidateForm()
		{
			return dataEntityNode.Validate();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// A failed validation keeps the dialog open. Cancel closes through its designer
			// DialogResult and skips validation.
			if (!ValidateForm()) return;

			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnExpandAll_Click(object sender, EventArgs e)
		{
			DataMemberTreeView.ExpandAll();
		}

		private void btnCollapseAll_Click(object sender, EventArgs e)
		{
			DataMemberTreeView.CollapseAll();
		}

		private void btnCheckAll_Click(object sender, EventArgs e)
		{
			DataMemberTreeView.CheckAllVisible();
		}

		private void btnUncheckAll_Click(object sender, EventArgs e)
		{
			DataMemberTreeView.UncheckAllVisible();
		}

		private void btnAllOptional_Click(object sender, EventArgs e)
		{
			// The walk starts at each root node; how far down the change reaches is decided by
			// SetAllOptional.
			foreach (var node in DataMemberTreeView.CheckedTree.RootNodes)
			{
				node.SetAllOptional(true);
			}
			// Without this refresh the checkboxes would keep showing their old values.
			DataMemberTreeView.RefreshTree();
		}

		private void btnAllNonOptional_Click(object sender, EventArgs e)
		{
			foreach (var node in DataMemberTreeView.CheckedTree.RootNodes)
			{
				node.SetAllOptional(false);
			}
			DataMemberTreeView.RefreshTree();
		}

		private void btnAllNillable_Click(object sender, EventArgs e)
		{
			foreach (var node in DataMemberTreeView.CheckedTree.RootNodes)
			{
				node.SetAllNillable(true);
			}
			DataMemberTreeView.RefreshTree();
		}

		private void btnAllNonNillable_Click(object sender, EventArgs e)
		{
			foreach (var node in DataMemberTreeView.CheckedTree.RootNodes)
			{
				node.SetAllNillable(false);
			}
			DataMemberTreeView.RefreshTree();
		}

		private void btnEditDocumentation_Click(object sender, EventArgs e)
		{
			var selection = CurrentSelection;
			// This relies on EnableButtons having enabled the button only when CurrentSelection is
			// a single attribute or association.
			editDocumentation?.Invoke(selection.DataMember);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never assigns components, so this null check keeps Dispose from
			// throwing.
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			trvMembers = new TreeViewAdv();
			colName = new TreeColumn();
			colType = new TreeColumn();
			colIsOptional = new TreeColumn();
			colIsNillable = new TreeColumn();
			colExposedName = new TreeColumn();
			colExposedItemName = new TreeColumn();
			colSummary = new TreeColumn();
			nodeIsChecked = new NodeTransparencyCheckBox();
			nodeImage = new NodeIcon();
			nodeSupported = new NodeIcon();
			nodeName = new NodeTextBox();
			nodeType = new NodeTextBox();
			nodeExposedName = new NodeTextBox();
			nodeIsOptional = new NodeTransparencyCheckBox();
			nodeIsNillable = new NodeTransparencyCheckBox();
			nodeExposedItemName = new NodeTextBox();
			nodeSummary = new NodeTextBox();
			btnOK = new Button();
			btnCancel = new Button();
			toolStrip = new ToolStripEx();
			btnExpandAll = new ToolStripButton();
			btnCollapseAll = new ToolStripButton();
			btnCheckAll = new ToolStripButton();
			btnUncheckAll = new ToolStripButton();
			btnAllOptional = new ToolStripButton();
			btnAllNonOptional = new ToolStripButton();
			btnAllNillable = new ToolStripButton();
			btnAllNonNillable = new ToolStripButton();
			sepEdit = new ToolStripSeparator();
			btnEditDocumentation = new ToolStripButton();
			toolStrip.SuspendLayout();
			SuspendLayout();
			// 
			// trvMembers
			// 
			trvMembers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			trvMembers.BackColor = SystemColors.Window;
			trvMembers.BorderStyle = BorderStyle.None;
			trvMembers.Columns.Add(colName);
			trvMembers.Columns.Add(colType);
			trvMembers.Columns.Add(colIsOptional);
			trvMembers.Columns.Add(colIsNillable);
			trvMembers.Columns.Add(colExposedName);
			trvMembers.Columns.Add(colExposedItemName);
			trvMembers.Columns.Add(colSummary);
			trvMembers.DefaultToolTipProvider = null;
			trvMembers.DragDropMarkColor = Color.Black;
			trvMembers.LineColor = SystemColors.ControlDark;
			trvMembers.Location = new Point(0, 28);
			trvMembers.Model = null;
			trvMembers.Name = "trvMembers";
			trvMembers.NodeControls.Add(nodeIsChecked);
			trvMembers.NodeControls.Add(nodeImage);
			trvMembers.NodeControls.Add(nodeSupported);
			trvMembers.NodeControls.Add(nodeName);
			trvMembers.NodeControls.Add(nodeType);
			trvMembers.NodeControls.Add(nodeExposedName);
			trvMembers.NodeControls.Add(nodeIsOptional);
			trvMembers.NodeControls.Add(nodeIsNillable);
			trvMembers.NodeControls.Add(nodeExposedItemName);
			trvMembers.NodeControls.Add(nodeSummary);
			trvMembers.SelectedNode = null;
			trvMembers.SelectionMode = TreeSelectionMode.MultiSameParent;
			trvMembers.ShowNodeToolTips = true;
			trvMembers.Size = new Size(1260, 498);
			trvMembers.TabIndex = 0;
			trvMembers.Text = "treeViewAdv1";
			trvMembers.UseColumns = true;
			// 
			// colName
			// 
			colName.Header = "Member name";
			colName.SortOrder = SortOrder.None;
			colName.TooltipText = null;
			colName.Width = 300;
			// 
			// colType
			// 
			colType.Header = "Type";
			colType.SortOrder = SortOrder.None;
			colType.TooltipText = null;
			colType.Width = 160;
			// 
			// colIsOptional
			// 
			colIsOptional.Header = "Optional";
			colIsOptional.SortOrder = SortOrder.None;
			colIsOptional.TooltipText = null;
			colIsOptional.Width = 80;
			// 
			// colIsNillable
			// 
			colIsNillable.Header = "Nillable";
			colIsNillable.SortOrder = SortOrder.None;
			colIsNillable.TooltipText = null;
			colIsNillable.Width = 80;
			// 
			// colExposedName
			// 
			colExposedName.Header = "Exposed name";
			colExposedName.SortOrder = SortOrder.None;
			colExposedName.TooltipText = null;
			colExposedName.Width = 160;
			// 
			// colExposedItemName
			// 
			colExposedItemName.Header = "Exposed item name";
			colExposedItemName.SortOrder = SortOrder.None;
			colExposedItemName.TooltipText = null;
			colExposedItemName.Width = 160;
			// 
			// colSummary
			// 
			colSummary.Header = "Summary";
			colSummary.SortOrder = SortOrder.None;
			colSummary.TooltipText = null;
			colSummary.Width = 160;
			// 
			// nodeIsChecked
			// 
			nodeIsChecked.DataPropertyName = "IsChecked";
			nodeIsChecked.LeftMargin = 0;
			nodeIsChecked.ParentColumn = colName;
			nodeIsChecked.IsEditEnabledValueNeeded += nodeIsChecked_IsEditEnabledValueNeeded;
			// 
			// nodeImage
			// 
			nodeImage.DataPropertyName = "Image";
			nodeImage.LeftMargin = 1;
			nodeImage.ParentColumn = colName;
			// 
			// nodeSupported
			// 
			nodeSupported.DataPropertyName = "SupportedImage";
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
			nodeName.Trimming = StringTrimming.EllipsisCharacter;
			// 
			// nodeType
			// 
			nodeType.DataPropertyName = "Type";
			nodeType.EditEnabled = false;
			nodeType.IncrementalSearchEnabled = true;
			nodeType.LeftMargin = 3;
			nodeType.ParentColumn = colType;
			nodeType.Trimming = StringTrimming.EllipsisCharacter;
			// 
			// nodeExposedName
			// 
			nodeExposedName.DataPropertyName = "ExposedName";
			nodeExposedName.EditOnClick = true;
			nodeExposedName.IncrementalSearchEnabled = true;
			nodeExposedName.LeftMargin = 3;
			nodeExposedName.ParentColumn = colExposedName;
			nodeExposedName.Trimming = StringTrimming.EllipsisCharacter;
			nodeExposedName.IsEditEnabledValueNeeded += nodeExposedName_IsEditEnabledValueNeeded;
			// 
			// nodeIsOptional
			// 
			nodeIsOptional.DataPropertyName = "IsOptional";
			nodeIsOptional.LeftMargin = 0;
			nodeIsOptional.ParentColumn = colIsOptional;
			nodeIsOptional.IsEditEnabledValueNeeded += nodeIsOptional_IsEditEnabledValueNeeded;
			// 
			// nodeIsNillable
			// 
			nodeIsNillable.DataPropertyName = "IsNillable";
			nodeIsNillable.LeftMargin = 0;
			nodeIsNillable.ParentColumn = colIsNillable;
			nodeIsNillable.IsEditEnabledValueNeeded += nodeIsNillable_IsEditEnabledValueNeeded;
			// 
			// nodeExposedItemName
			// 
			nodeExposedItemName.DataPropertyName = "ExposedItemName";
			nodeExposedItemName.EditOnClick = true;
			nodeExposedItemName.IncrementalSearchEnabled = true;
			nodeExposedItemName.LeftMargin = 3;
			nodeExposedItemName.ParentColumn = colExposedItemName;
			nodeExposedItemName.Trimming = StringTrimming.EllipsisCharacter;
			nodeExposedItemName.IsEditEnabledValueNeeded += nodeExposedItemName_IsEditEnabledValueNeeded;
			// 
			// nodeSummary
			// 
			nodeSummary.DataPropertyName = "Summary";
			nodeSummary.EditEnabled = false;
			nodeSummary.IncrementalSearchEnabled = true;
			nodeSummary.LeftMargin = 3;
			nodeSummary.ParentColumn = colSummary;
			nodeSummary.Trimming = StringTrimming.EllipsisCharacter;
			// 
			// btnOK
			// 
			btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnOK.Location = new Point(1092, 538);
			btnOK.Name = "btnOK";
			btnOK.Size = new Size(75, 23);
			btnOK.TabIndex = 1;
			btnOK.Text = "OK";
			btnOK.UseVisualStyleBackColor = true;
			btnOK.Click += btnOK_Click;
			// 
			// btnCancel
			// 
			btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(1173, 538);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(75, 23);
			btnCancel.TabIndex = 2;
			btnCancel.Text = "Cancel";
			btnCancel.UseVisualStyleBackColor = true;
			// 
			// toolStrip
			// 
			toolStrip.ClickThrough = true;
			toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			toolStrip.Items.AddRange(new ToolStripItem[]
			{
				btnExpandAll,
				btnCollapseAll,
				btnCheckAll,
				btnUncheckAll,
				btnAllOptional,
				btnAllNonOptional,
				btnAllNillable,
				btnAllNonNillable,
				sepEdit,
				btnEditDocumentation
			});
			toolStrip.Location = new Point(0, 0);
			toolStrip.Name = "toolStrip";
			toolStrip.SuppressHighlighting = false;
			toolStrip.TabIndex = 3;
			toolStrip.Text = "toolStrip1";
			// 
			// btnExpandAll
			// 
			btnExpandAll.ImageTransparentColor = Color.Magenta;
			btnExpandAll.Name = "btnExpandAll";
			btnExpandAll.Size = new Size(64, 19);
			btnExpandAll.Text = "Expand all";
			btnExpandAll.ToolTipText = "Expand all nodes unless the node is a duplicate of one of its ancestors, or the number of expanded nodes is too large";
			btnExpandAll.Click += btnExpandAll_Click;
			// 
			// btnCollapseAll
			// 
			btnCollapseAll.ImageTransparentColor = Color.Magenta;
			btnCollapseAll.Name = "btnCollapseAll";
			btnCollapseAll.Size = new Size(71, 19);
			btnCollapseAll.Text = "Collapse all";
			btnCollapseAll.ToolTipText = "Collapse all nodes";
			btnCollapseAll.Click += btnCollapseAll_Click;
			// 
			// btnCheckAll
			// 
			btnCheckAll.ImageTransparentColor = Color.Magenta;
			btnCheckAll.Name = "btnCheckAll";
			btnCheckAll.Size = new Size(59, 19);
			btnCheckAll.Text = "Check all";
			btnCheckAll.ToolTipText = "Check all expanded nodes and visible leaf nodes";
			btnCheckAll.Click += btnCheckAll_Click;
			// 
			// btnUncheckAll
			// 
			btnUncheckAll.ImageTransparentColor = Color.Magenta;
			btnUncheckAll.Name = "btnUncheckAll";
			btnUncheckAll.Size = new Size(72, 19);
			btnUncheckAll.Text = "Uncheck all";
			btnUncheckAll.ToolTipText = "Uncheck all expanded nodes and visible leaf nodes";
			btnUncheckAll.Click += btnUncheckAll_Click;
			// 
			// btnAllOptional
			// 
			btnAllOptional.ImageTransparentColor = Color.Magenta;
			btnAllOptional.Name = "btnAllOptional";
			btnAllOptional.Size = new Size(72, 19);
			btnAllOptional.Text = "All optional";
			btnAllOptional.ToolTipText = "Set all expanded nodes and visible leaf nodes to optional";
			btnAllOptional.Click += btnAllOptional_Click;
			// 
			// btnAllNonOptional
			// 
			btnAllNonOptional.ImageTransparentColor = Color.Magenta;
			btnAllNonOptional.Name = "btnAllNonOptional";
			btnAllNonOptional.Size = new Size(98, 19);
			btnAllNonOptional.Text = "All non-optional";
			btnAllNonOptional.ToolTipText = "Set all expanded nodes and visible leaf nodes to non-optional";
			btnAllNonOptional.Click += btnAllNonOptional_Click;
			// 
			// btnAllNillable
			// 
			btnAllNillable.ImageTransparentColor = Color.Magenta;
			btnAllNillable.Name = "btnAllNillable";
			btnAllNillable.Size = new Size(66, 19);
			btnAllNillable.Text = "All nillable";
			btnAllNillable.ToolTipText = "Set all expanded nodes and visible leaf nodes to nillable";
			btnAllNillable.Click += btnAllNillable_Click;
			// 
			// btnAllNonNillable
			// 
			btnAllNonNillable.ImageTransparentColor = Color.Magenta;
			btnAllNonNillable.Name = "btnAllNonNillable";
			btnAllNonNillable.Size = new Size(92, 19);
			btnAllNonNillable.Text = "All non-nillable";
			btnAllNonNillable.ToolTipText = "Set all expanded nodes and visible leaf nodes to non-nillable";
			btnAllNonNillable.Click += btnAllNonNillable_Click;
			// 
			// sepEdit
			// 
			sepEdit.Name = "sepEdit";
			sepEdit.Visible = false;
			// 
			// btnEditDocumentation
			// 
			btnEditDocumentation.ImageTransparentColor = Color.Magenta;
			btnEditDocumentation.Name = "btnEditDocumentation";
			btnEditDocumentation.Size = new Size(92, 19);
			btnEditDocumentation.Text = "Edit summary/description";
			btnEditDocumentation.ToolTipText = "Edit the documentation of the current selection";
			btnEditDocumentation.Visible = false;
			btnEditDocumentation.Click += btnEditDocumentation_Click;
			// 
			// DataMemberForm
			// 
			AcceptButton = btnOK;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = btnCancel;
			ClientSize = new Size(1260, 573);
			Controls.Add(toolStrip);
			Controls.Add(btnCancel);
			Controls.Add(btnOK);
			Controls.Add(trvMembers);
			Margin = new Padding(6);
			Name = "DataMemberForm";
			Text = "SelectMembersForm";
			toolStrip.ResumeLayout(false);
			toolStrip.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

        #endregion
        
        /// <summary>
        /// All controls below are created and wired in InitializeComponent, which the constructor
        /// runs before using any of them.
        /// </summary>
        private IContainer components;
        private TreeViewAdv trvMembers;
        private Button btnOK;
        private Button btnCancel;
        private NodeTransparencyCheckBox nodeIsChecked;
        private NodeIcon nodeImage;
        private NodeIcon nodeSupported;
        private NodeTextBox nodeName;
        private TreeColumn colName;
        private TreeColumn colExposedName;
        private NodeTextBox nodeExposedName;
        private TreeColumn colType;
        private NodeTextBox nodeType;
        private TreeColumn colIsOptional;
        private NodeTransparencyCheckBox nodeIsOptional;
        private TreeColumn colIsNillable;
        private NodeTransparencyCheckBox nodeIsNillable;
        private TreeColumn colExposedItemName;
        private TreeColumn colSummary;
        private NodeTextBox nodeExposedItemName;
        private NodeTextBox nodeSummary;
        private ToolStripEx toolStrip;
        private ToolStripButton btnCollapseAll;
        private ToolStripButton btnAllOptional;
        private ToolStripButton btnUncheckAll;
        private ToolStripButton btnCheckAll;
        private ToolStripButton btnAllNonOptional;
        private ToolStripButton btnAllNillable;
        private ToolStripButton btnAllNonNillable;
        private ToolStripButton btnExpandAll;
        private ToolStripSeparator sepEdit;
        private ToolStripButton btnEditDocumentation;
    }
}
