/*
 * A modal dialog that lets the user pick which data members of an operation's parameter type or
 * return type are exposed, shown as a checkable tree with optional flags and WSDL names. The
 * constructor stores the operation, parameter and enabled flag, builds the controls, hides the
 * WSDL columns for app services and makes the editable cells read-only when not enabled. InitTree
 * then loads a DataMemberTree model and replays the stored members as checks. On OK, ValidateForm
 * walks the tree top-down, shows an error for the first rule broken and keeps the form open;
 * otherwise the dialog closes with OK and the caller reads the selection through BuildDataMembers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.WebServices;

namespace Zenranix.Modeler.Integration.View
{
    public class SelectMembersForm : ModelerForm
    {
        /// <summary>
        /// Supplies the return members when no parameter is given, and its IsAppService flag
        /// switches both the visible columns and the validation rules.
        /// </summary>
        private readonly PublishedOperation operation;
        /// <summary>
        /// When null, the form edits the operation's return type instead of a parameter type.
        /// </summary>
        private readonly PublishedParameter parameter;
        /// <summary>
        /// False gives a read-only view: the check, optional and name cells cannot be edited and OK
        /// closes without validating.
        /// </summary>
        private readonly bool enabled;
        private System.ComponentModel.IContainer components;
        private Aga.Controls.Tree.TreeViewAdv trvMembers;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private Aga.Controls.Tree.NodeControls.NodeCheckBox nodeIsChecked;
        private Aga.Controls.Tree.NodeControls.NodeIcon nodeImage;
        private Aga.Controls.Tree.NodeControls.NodeTextBox nodeName;
        private Aga.Controls.Tree.TreeColumn colName;
        private Aga.Controls.Tree.TreeColumn colElementName;
        private Aga.Controls.Tree.NodeControls.NodeTextBox nodeElementName;
        private Aga.Controls.Tree.TreeColumn colType;
        private Aga.Controls.Tree.NodeControls.NodeTextBox nodeType;
        private Aga.Controls.Tree.TreeColumn colIsOptional;
        private Aga.Controls.Tree.NodeControls.NodeCheckBox nodeIsOptional;
        private Aga.Controls.Tree.TreeColumn colObjectElementName;
        private Aga.Controls.Tree.NodeControls.NodeTextBox nodeObjectElementName;

        /// <summary>
        /// InitializeComponent must run before the column and node-control settings below, because
        /// it creates those fields; InitTree runs last so the model is attached to a fully
        /// configured tree.
        /// </summary>
        public SelectMembersForm(PublishedOperation operation, PublishedParameter parameter, bool enabled)
        {
            this.operation = operation;
            this.parameter = parameter;
            this.enabled = enabled;
            InitializeComponent();

            if (parameter != null)
                Text = String.Format("Select members for parameter type {0}", parameter.Type);
            else
                Text = String.Format("Select members for return type {0}", operation.ReturnType);

            // App services have no WSDL names, so both WSDL columns are hidden and the form is
            // narrowed to 555 pixels to fit the remaining columns.
            if (operation.IsAppService)
            {
                colElementName.IsVisible = false;
                colObjectElementName.IsVisible = false;
                this.Width = 555;
            }

            // Disable controls
            if (!enabled)
            {
                nodeIsChecked.EditEnabled = false;
                nodeIsOptional.EditEnabled = false;
                nodeElementName.EditEnabled = false;
                nodeObjectElementName.EditEnabled = false;
            }

            InitTree();
        }

        /// <summary>
        /// Reads the caption from the parameter's ElementName, or a fixed return-type phrase when
        /// parameter is null.
        /// </summary>
        public override string Text
        {
            get
            {
                if (parameter != null)
                    return "Select Members for " + parameter.ElementName;
                else
                    return "Select Members for return type";
            }
        }

        /// <summary>
        /// Delegates to the tree model, which turns the checked nodes into DataMember objects for
        /// the given container; meant to be read after the dialog closes with OK.
        /// </summary>
        public IEnumerable<DataMember> BuildDataMembers(IDocumentObject container)
        {
            return ((DataMemberTree)trvMembers.Model).BuildDataMembers(container);
        }

        // Populate the tree with all the data members (=member tree)
        private void InitTree()
        {
            // A null list means no members have been stored yet, which selects the default-check
            // branch below.
            var members = parameter != null ?
                parameter.Members :
                operation.ReturnMembers;

            // Then init tree
            var model = new DataMemberTree(operation, parameter, trvMembers);
            // The code expects the model to produce at least one top-level node; that node's
            // children are the first-level members.
            trvMembers.Model = model;
            trvMembers.Root.Children[0].Expand();

            if (members != null)
            {
                // Then check the members that are referred to
                foreach (TreeNodeAdv node in trvMembers.Root.Children[0].Children)
                {
                    // Each first-level node is matched against the stored members, and InitChecks
                    // recurses into matched associations.
                    InitChecks(members, node.Tag as DataMemberNode);
                }

                // Checks were set without events, so the tree is told once, after all of them,
                // that its structure changed and must redraw.
                model.RaiseStructureChanged();

                // Expand every checked node
                foreach (TreeNodeAdv node in trvMembers.AllNodes)
                {
                    // AllNodes also reaches child nodes created by CreateChildMembers, so checked
                    // members at any depth end up visible.
                    var treeNode = node.Tag as DataMemberNode;
                    if (treeNode != null && treeNode.IsChecked)
                    {
                        node.Expand();
                    }
                }
            }
            else
            {
                // Check all attributes on the root node by default
                foreach (TreeNodeAdv node in trvMembers.Root.Children[0].Children)
                {
                    // By default only plain attributes of the top node are checked; associations
                    // stay unchecked.
                    if (node.Tag is DataAttributeNode)
                    {
                        ((DataAttributeNode)node.Tag).IsChecked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the stored member equal to this node; with LastOrDefault, if two stored members
        /// match, the later one supplies the element name and optional flag. Unmatched nodes stay
        /// unchecked and are not descended into.
        /// </summary>
        private void InitChecks(IEnumerable<DataMember> members, DataMemberNode treeNode)
        {
            var dataMember = members.LastOrDefault(m => m.EqualTo(treeNode));
            if (dataMember == null)
                return;

            // Check the checkbox
            treeNode.CheckWithoutEvents();

            // Copy element name
            treeNode.ElementName = dataMember.ElementName;

            // Make Optional
            if (dataMember.IsOptional)
                treeNode.MakeOptionalWithoutEvents();

            // Only associations from now on
            DataAssociationNode dataAssociationNode = treeNode as DataAssociationNode;
            if (dataAssociationNode == null)
                return;

            // Copy object element name
            var dataAssociation = (DataAssociation)dataMember;
            // The cast expects a stored member that matches an association node to be a
            // DataAssociation.
            dataAssociationNode.ObjectElementName = dataAssociation.ObjectElementName;

            // Init child nodes (with nulls - we're going to check them!)
            dataAssociationNode.CreateChildMembers();

            // And check them recursively
            foreach (DataMemberNode childTreeNode in dataAssociationNode.Children)
            {
                // Children are matched only against this association's own ChildMembers, so
                // identical attributes elsewhere in the tree do not affect them.
                InitChecks(dataAssociation.ChildMembers, childTreeNode);
            }
        }

        /// <summary>
        /// Every node except the root entity may have its WSDL name edited.
        /// </summary>
        private void nodeElementName_IsEditEnabledValueNeeded(object sender, NodeControlValueEventArgs e)
        {
            // Root node can't have a WSDL name
            e.Value = !(e.Node.Tag is RootEntityNode);
        }

        /// <summary>
        /// Only association nodes have an object WSDL name to edit.
        /// </summary>
        private void nodeObjectElementName_IsEditEnabledValueNeeded(object sender, NodeControlValueEventArgs e)
        {
            e.Value = e.Node.Tag is DataAssociationNode;
        }

        /// <summary>
        /// One dictionary is shared by the whole recursion, so the optional-consistency rule spans
        /// every branch of the tree.
        /// </summary>
        private bool ValidateForm()
        {
            // Check top-down to see if the duplicate WSDL names only appear under the same object
            return CheckChildNodes(trvMembers.Root.Children[0], new Dictionary<IAttr, bool>());
        }

        /// <summary>
        /// Checks if the wsdl names of the child tree nodes are unique (recursive, top-down).
        /// Also checks for BooleanOptional WSDL-parsing crash.
        /// </summary>
        private bool CheckChildNodes(TreeNodeAdv parent, Dictionary<IAttr, bool> optionalAttributes)
        {
            // Names are collected per parent, so duplicates are rejected only among siblings: two
            // checked children named "id" fail, while "id" under two different associations is
            // allowed.
            var elementNames = new List<string>();

            foreach (TreeNodeAdv childNode in parent.Children)
            {
                // Every node tag is expected to be a DataMemberNode.
                var treeNode = (DataMemberNode)childNode.Tag;

                if (treeNode.IsChecked)
                {
                    // Check for valid WSDL names
                    Result result = VersionedService.CheckWsdlName(String.Format("member '{0}'", treeNode.Name), treeNode.ElementName);
                    if (!result.Successful)
                    {
                        Dialogs.Error(result.ErrorMessage);
                        return false;
                    }

                    if (elementNames.Contains(treeNode.ElementName))
                    {
                        Dialogs.Error(String.Format("Duplicate WSDL name '{0}' in child members of member '{1}'.", treeNode.ElementName, ((DataNode)parent.Tag).Name));
                        return false;
                    }
                    else
                    {
                        elementNames.Add(treeNode.ElementName);
                    }

                    // Check for object element names of duplicate associations, as well
                    var dataAssociationNode = treeNode as DataAssociationNode;
                    if (dataAssociationNode != null)
                    {
                        string type = String.Format("the object of association '{0}'", dataAssociationNode.Name);
                        result = VersionedService.CheckWsdlName(type, dataAssociationNode.ObjectElementName);
                        if (!result.Successful)
                        {
                            Dialogs.Error(result.ErrorMessage);
                            return false;
                        }
                    }

                    // Check for boolean optional crash in web services
                    if (!operation.IsAppService)
                    {
                        var dataAttributeNode = treeNode as DataAttributeNode;
                        // Applies only outside app services: a checked Boolean attribute marked
                        // optional is rejected.
                        if (dataAttributeNode != null && dataAttributeNode.Attribute.Type == AttributeType.Boolean && dataAttributeNode.IsOptional)
                        {
                            Dialogs.Error(String.Format("Boolean attribute {0} cannot be optional in web services.", treeNode.Name));
                            return false;
                        }
                    }

                    // Make sure optional property is always the same for a certain entity in the same app service
                    if (operation.IsAppService)
                    {
                        var dataAttributeNode = treeNode as DataAttributeNode;
                        if (dataAttributeNode != null)
                        {
                            IAttr attribute = dataAttributeNode.Attribute;
                            // Keyed on the attribute itself, so the same attribute reached through
                            // different associations is compared: optional at its first occurrence
                            // and non-optional at a later one fails.
                            if (optionalAttributes.ContainsKey(attribute))
                            {
                                if (optionalAttributes[attribute] != dataAttributeNode.IsOptional)
                                {
                                    Dialogs.Error(String.Format("Attribute {0} is a member of an entity that gets referred to multiple times. It should be optional or non-optional consistently in this app service.", treeNode.Name));
                                    return false;
                                }
                            }
                            // The first occurrence sets the expected value for every later one.
                            optionalAttributes[attribute] = dataAttributeNode.IsOptional;

                            // Enumerations are not yet allowed
                            if(attribute.Type == AttributeType.Enumeration)
                            {
                                Dialogs.Error(String.Format("Attribute {0} is of type 'Enumeration'. Enumerations are not yet allowed in App Services.", treeNode.Name));
                                return false;
                            }
                        }
                    }
                }

                // Recursive call
                if (!CheckChildNodes(childNode, optionalAttributes))
                    return false;
            }
            // Unchecked nodes are still descended into, so checked descendants below an unchecked
            // parent are validated too; true means no rule failed anywhere below this parent.
            return true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // In read-only mode nothing could be edited, so validation is skipped and the form
            // closes with OK directly.
            if (enabled && !ValidateForm())
                return;

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Disposes the designer component container before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Node controls bind by DataPropertyName to properties of the tree's node objects; column
        /// order on screen follows the Columns.Add order, placing Optional before the WSDL columns.
        /// </summary>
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
    }
}
