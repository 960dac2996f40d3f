/*
 * Shows the members of a published operation's parameter as a checkable tree, or the operation's
 * return members when no parameter is given, with editable WSDL names and optional flags. The
 * constructor builds a DataMemberTree model. If a stored member list exists, it copies check
 * marks, names and optional flags from it, recursing into associations; otherwise it checks the
 * top-level attribute rows. On OK the tree is validated depth-first before the dialog closes.
 * Callers then read the selection through BuildDataMembers, which delegates to the same model.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Common;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
#endregion

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
	public class SelectMembersForm : ModelerForm
	{
		private readonly PublishedOperation operation;
		private readonly PublishedParameter parameter;

		#region Constructors

		/// <summary>
		/// InitializeComponent must run before InitTree, which relies on trvMembers existing. The
		/// enabled flag only affects the tree control, so a disabled form still shows the stored
		/// selection.
		/// </summary>
		public SelectMembersForm(PublishedOperation operation, PublishedParameter parameter, bool enabled)
		{
			this.operation = operation;
			this.parameter = parameter;
			InitializeComponent();
			this.trvMembers.Enabled = enabled;
			this.InitTree();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Only the getter is overridden, so the designer's Text assignment never shows. A null
		/// parameter means the dialog edits the return type.
		/// </summary>
		public override string Text
		{
			get
			{
				if (this.parameter != null)
				{
					return "Select Members for " + this.parameter.ElementName;
				}
				return "Select Members for return type";
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Casts the tree's Model back to the DataMemberTree installed by InitTree. Replacing the
		/// model elsewhere would make this cast throw.
		/// </summary>
		public List<DataMember> BuildDataMembers(IDocumentObject container)
		{
			return ((DataMemberTree)trvMembers.Model).BuildDataMembers(container);
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Root.Children[0] is treated as the single top node. It is expanded before its children
		/// are walked, and both branches only touch its direct children.
		/// </summary>
		private void InitTree()
		{
			IList<DataMember> members = parameter != null ? this.parameter.Members : this.operation.ReturnMembers;
			DataMemberTree tree = new DataMemberTree(this.operation, this.parameter, this.trvMembers);
			this.trvMembers.Model = tree;
			this.trvMembers.Root.Children[0].Expand();

			if (members != null)
			{
				foreach (TreeNodeAdv node in this.trvMembers.Root.Children[0].Children)
				{
					this.InitChecks(members, node.Tag as DataMemberNode);
				}
				// The checks above are applied without events, so the model is told once
				// afterwards that its structure changed.
				tree.RaiseStructureChanged();

				// Now expand all checked elements
				foreach (TreeNodeAdv treeNode in this.trvMembers.AllNodes)
				{
					DataMemberNode dataMemberNode = treeNode.Tag as DataMemberNode;
					if (dataMemberNode != null && dataMemberNode.IsChecked)
					{
						// Expanding each checked node makes its checked children visible when the
						// dialog opens.
						treeNode.Expand();
					}
				}
			}
			else
			{
				// Check all attributes
				foreach (TreeNodeAdv node in this.trvMembers.Root.Children[0].Children)
				{
					// With no stored selection, only attribute rows directly under the top node
					// are checked; association rows stay unchecked.
					if (node.Tag is DataAttributeNode)
					{
						((DataAttributeNode)node.Tag).IsChecked = true;
					}
				}
			}
		}

        private void InitChecks(IEnumerable<DataMember> members, DataMemberNode treeNode)
        {
            // If several stored members match the node, the last one wins.
            DataMember member = members.LastOrDefault(m => m.EqualTo(treeNode));

            // treat multiple chosen attributes with the same name as a schema inconsistency
            // and just select the last ones

            if (member == null)
                return; // not equal: attribute not in selected element, should not happen; return

            treeNode.CheckWithoutEvents();
            // The stored WSDL name replaces the node's default one.
            treeNode.ElementName = member.ElementName;
            if (member.IsOptional)
                treeNode.MakeOptionalWithoutEvents();

            DataAssociationNode myTreeNode = treeNode as DataAssociationNode;

            if (myTreeNode == null)
                return;

            // Assumes a member matching an association node is a DataAssociation.
            // CreateChildMembers must build the child nodes first, so the loop below can pair each
            // of them with the association's ChildMembers.
            DataAssociation myMember = (DataAssociation)member;
            myTreeNode.ObjectElementName = myMember.ObjectElementName;
            myTreeNode.CreateChildMembers();

            foreach (DataMemberNode childNode in myTreeNode.Children)
                this.InitChecks(myMember.ChildMembers, childNode);
        }

		private void nodeElementName_IsEditEnabledValueNeeded(object sender, NodeControlValueEventArgs e)
		{
			// Every row except the root entity row may have its WSDL name edited.
			e.Value = !(e.Node.Tag is RootEntityNode);
		}

		private void nodeObjectElementName_IsEditEnabledValueNeeded(object sender, NodeControlValueEventArgs e)
		{
			// Only association rows have an object WSDL name to edit.
			e.Value = e.Node.Tag is DataAssociationNode;
		}

		private bool ValidateForm()
		{
			return CheckChildNodes(trvMembers.Root.Children[0]);
		}

		/// <summary>
		/// Depth-first check that stops at the first error, which is shown to the user. Each
		/// checked node's WSDL name must pass CheckWsdlName and be unique among its checked
		/// siblings only. For example, two checked siblings named "Id" fail, while "Id" under two
		/// different parents passes. Association rows also have their object WSDL name checked.
		/// Every Tag is cast to DataMemberNode, so any other tag type throws.
		/// </summary>
		private bool CheckChildNodes(TreeNodeAdv parent)
		{
			List<string> checkedNames = new List<string>();

			foreach (TreeNodeAdv treeNode in parent.Children)
			{
				DataMemberNode dataMemberNode = (DataMemberNode)treeNode.Tag;

				if (dataMemberNode.IsChecked)
				{
					Result memberNameResult = VersionedService.CheckWsdlName(String.Format("member '{0}'", dataMemberNode.Name), dataMemberNode.ElementName);
					if (!memberNameResult.Successful)
					{
						Dialogs.Error(memberNameResult.ErrorMessage);
						return false;
					}

					if (checkedNames.Contains(dataMemberNode.ElementName))
					{
						Dialogs.Error(String.Format("Duplicate WSDL name '{0}' in child members of member '{1}'.", dataMemberNode.ElementName, ((DataNode)parent.Tag).Name));
						return false;
					}
					checkedNames.Add(dataMemberNode.ElementName);

					DataAssociationNode dataAssociationNode = dataMemberNode as DataAssociationNode;
					if (dataAssociationNode != null)
					{
						string name = String.Format("the object of association '{0}'", dataAssociationNode.Name);
						memberNameResult = VersionedService.CheckWsdlName(name, dataAssociationNode.ObjectElementName);
						if (!memberNameResult.Successful)
						{
							Dialogs.Error(memberNameResult.ErrorMessage);
							return false;
						}
					}
				}

				// Children are validated even when their parent is unchecked.
				if (!CheckChildNodes(treeNode))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// DialogResult is set only after validation passes, so invalid input keeps the form open.
		/// Cancel gets its DialogResult from the designer.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			if (!ValidateForm())
			{
				return;
			}

			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		#endregion

		#region Designer
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components = null;

		private TreeViewAdv trvMembers;
		private Button btnOK;
		private Button btnCancel;
		private Aga.Controls.Tree.NodeControls.NodeCheckBox nodeIsChecked;
		private Aga.Controls.Tree.NodeControls.NodeIcon nodeImage;
		private Aga.Controls.Tree.NodeControls.NodeTextBox nodeName;
        private TreeColumn colName;
        private Aga.Controls.Tree.TreeColumn colElementName;
        private Aga.Controls.Tree.NodeControls.NodeTextBox nodeElementName;
        private Aga.Controls.Tree.TreeColumn colType;
        private Aga.Controls.Tree.NodeControls.NodeTextBox nodeType;
        private TreeColumn colIsOptional;
        private Aga.Controls.Tree.NodeControls.NodeCheckBox nodeIsOptional;
        private Aga.Controls.Tree.TreeColumn colObjectElementName;
        private Aga.Controls.Tree.NodeControls.NodeTextBox nodeObjectElementName;

		private void InitializeComponent()
		{
            this.trvMembers = new Aga.Controls.Tree.TreeViewAdv();
            this.colName = new Aga.Controls.Tree.TreeColumn();
            this.colType = new Aga.Controls.Tree.TreeColumn();
            this.colElementName = new Aga.Controls.Tree.TreeColumn();
            this.colIsOptional = new Aga.Controls.Tree.TreeColumn();
            this.colObjectElementName = new Aga.Controls.Tree.TreeColumn();
            this.nodeIsChecked = new Aga.Controls.Tree.NodeControls.NodeCheckBox();
            this.nodeImage = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.nodeName = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.nodeType = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.nodeElementName = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.nodeIsOptional = new Aga.Controls.Tree.NodeControls.NodeCheckBox();
            this.nodeObjectElementName = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // trvMembers
            // 
            this.trvMembers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trvMembers.BackColor = System.Drawing.SystemColors.Window;
            this.trvMembers.Columns.Add(this.colName);
            this.trvMembers.Columns.Add(this.colType);
            this.trvMembers.Columns.Add(this.colIsOptional);
            this.trvMembers.Columns.Add(this.colElementName);
            this.trvMembers.Columns.Add(this.colObjectElementName);
            this.trvMembers.DefaultToolTipProvider = null;
            this.trvMembers.DragDropMarkColor = System.Drawing.Color.Black;
            this.trvMembers.LineColor = System.Drawing.SystemColors.ControlDark;
            this.trvMembers.Location = new System.Drawing.Point(6, 6);
            this.trvMembers.Model = null;
            this.trvMembers.Name = "trvMembers";
            this.trvMembers.NodeControls.Add(this.nodeIsChecked);
            this.trvMembers.NodeControls.Add(this.nodeImage);
            this.trvMembers.NodeControls.Add(this.nodeName);
            this.trvMembers.NodeControls.Add(this.nodeType);
            this.trvMembers.NodeControls.Add(this.nodeElementName);
            this.trvMembers.NodeControls.Add(this.nodeIsOptional);
            this.trvMembers.NodeControls.Add(this.nodeObjectElementName);
            this.trvMembers.SelectedNode = null;
            this.trvMembers.SelectionMode = Aga.Controls.Tree.TreeSelectionMode.MultiSameParent;
            this.trvMembers.Size = new System.Drawing.Size(885, 475);
            this.trvMembers.TabIndex = 0;
            this.trvMembers.Text = "treeViewAdv1";
            this.trvMembers.UseColumns = true;
            // 
            // colName
            // 
            this.colName.Header = "Member name";
            this.colName.SortOrder = System.Windows.Forms.SortOrder.None;
            this.colName.TooltipText = null;
            this.colName.Width = 300;
            // 
            // colType
            // 
            this.colType.Header = "Type";
            this.colType.SortOrder = System.Windows.Forms.SortOrder.None;
            this.colType.TooltipText = null;
            this.colType.Width = 160;
            // 
            // colElementName
            // 
            this.colElementName.Header = "WSDL name";
            this.colElementName.SortOrder = System.Windows.Forms.SortOrder.None;
            this.colElementName.TooltipText = null;
            this.colElementName.Width = 160;
            // 
            // colIsOptional
            // 
            this.colIsOptional.Header = "Optional";
            this.colIsOptional.SortOrder = System.Windows.Forms.SortOrder.None;
            this.colIsOptional.TooltipText = null;
            this.colIsOptional.Width = 80;
            // 
            // colObjectElementName
            // 
            this.colObjectElementName.Header = "Object WSDL name";
            this.colObjectElementName.SortOrder = System.Windows.Forms.SortOrder.None;
            this.colObjectElementName.TooltipText = null;
            this.colObjectElementName.Width = 160;
            // 
            // nodeIsChecked
            // 
            this.nodeIsChecked.DataPropertyName = "IsChecked";
            this.nodeIsChecked.LeftMargin = 0;
            this.nodeIsChecked.ParentColumn = this.colName;
            // 
            // nodeImage
            // 
            this.nodeImage.DataPropertyName = "Image";
            this.nodeImage.LeftMargin = 1;
            this.nodeImage.ParentColumn = this.colName;
            // 
            // nodeName
            // 
            this.nodeName.DataPropertyName = "Name";
            this.nodeName.EditEnabled = false;
            this.nodeName.IncrementalSearchEnabled = true;
            this.nodeName.LeftMargin = 3;
            this.nodeName.ParentColumn = this.colName;
            this.nodeName.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // nodeType
            // 
            this.nodeType.DataPropertyName = "Type";
            this.nodeType.EditEnabled = false;
            this.nodeType.IncrementalSearchEnabled = true;
            this.nodeType.LeftMargin = 3;
            this.nodeType.ParentColumn = this.colType;
            this.nodeType.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // nodeElementName
            // 
            this.nodeElementName.DataPropertyName = "ElementName";
            this.nodeElementName.EditOnClick = true;
            this.nodeElementName.IncrementalSearchEnabled = true;
            this.nodeElementName.LeftMargin = 3;
            this.nodeElementName.ParentColumn = this.colElementName;
            this.nodeElementName.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.nodeElementName.IsEditEnabledValueNeeded += new System.EventHandler<Aga.Controls.Tree.NodeControls.NodeControlValueEventArgs>(this.nodeElementName_IsEditEnabledValueNeeded);
            // 
            // nodeIsOptional
            // 
            this.nodeIsOptional.DataPropertyName = "IsOptional";
            this.nodeIsOptional.LeftMargin = 0;
            this.nodeIsOptional.ParentColumn = this.colIsOptional;
            // 
            // nodeObjectElementName
            // 
            this.nodeObjectElementName.DataPropertyName = "ObjectElementName";
            this.nodeObjectElementName.EditOnClick = true;
            this.nodeObjectElementName.IncrementalSearchEnabled = true;
            this.nodeObjectElementName.LeftMargin = 3;
            this.nodeObjectElementName.ParentColumn = this.colObjectElementName;
            this.nodeObjectElementName.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.nodeObjectElementName.IsEditEnabledValueNeeded += new System.EventHandler<Aga.Controls.Tree.NodeControls.NodeControlValueEventArgs>(this.nodeObjectElementName_IsEditEnabledValueNeeded);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(735, 487);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(816, 487);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // SelectMembersForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(897, 516);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.trvMembers);
            this.Name = "SelectMembersForm";
            this.Text = "SelectMembersForm";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
