using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;

namespace Zenranix.Modeler.DockControls
{
    partial class VariablesControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.trvVariables = new Aga.Controls.Tree.TreeViewAdv();
            this.colName = new Aga.Controls.Tree.TreeColumn();
            this.colType = new Aga.Controls.Tree.TreeColumn();
            this.colValue = new Aga.Controls.Tree.TreeColumn();
            this.nodeIcon = new Aga.Controls.Tree.NodeControls.NodeIcon();
            this.nodeName = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.nodeType = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.nodeValue = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.emptyLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // emptyLabel
            // 
            this.emptyLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emptyLabel.Location = new System.Drawing.Point(0, 0);
            this.emptyLabel.Name = "emptyLabel";
            this.emptyLabel.Padding = new System.Windows.Forms.Padding(8);
            this.emptyLabel.Size = new System.Drawing.Size(577, 667);
            this.emptyLabel.TabIndex = 0;
            this.emptyLabel.Text = "Select a debugging session from the Debugger pane to view the values.\r\nYou can o" +
    "pen the Debugger pane from the View menu.";
            this.emptyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // trvVariables
            // 
            this.trvVariables.AsyncExpanding = true;
            this.trvVariables.BackColor = System.Drawing.SystemColors.Window;
            this.trvVariables.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.trvVariables.Columns.Add(this.colName);
            this.trvVariables.Columns.Add(this.colType);
            this.trvVariables.Columns.Add(this.colValue);
            this.trvVariables.DefaultToolTipProvider = null;
            this.trvVariables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvVariables.DragDropMarkColor = System.Drawing.Color.Black;
            this.trvVariables.FullRowSelect = true;
            this.trvVariables.LineColor = System.Drawing.SystemColors.ControlDark;
            this.trvVariables.LoadOnDemand = true;
            this.trvVariables.Location = new System.Drawing.Point(0, 0);
            this.trvVariables.Model = null;
            this.trvVariables.Name = "trvVariables";
            this.trvVariables.NodeControls.Add(this.nodeIcon);
            this.trvVariables.NodeControls.Add(this.nodeName);
            this.trvVariables.NodeControls.Add(this.nodeType);
            this.trvVariables.NodeControls.Add(this.nodeValue);
            this.trvVariables.SelectedNode = null;
            this.trvVariables.ShowNodeToolTips = true;
            this.trvVariables.Size = new System.Drawing.Size(577, 667);
            this.trvVariables.TabIndex = 0;
            this.trvVariables.Text = "treeView";
            this.trvVariables.UseColumns = true;
            this.trvVariables.NodeMouseDoubleClick += this.trvVariables_NodeMouseDoubleClick;
            this.trvVariables.Hide();
            // 
            // colName
            // 
            this.colName.Header = "Name";
            this.colName.SortOrder = System.Windows.Forms.SortOrder.None;
            this.colName.TooltipText = null;
            this.colName.Width = 160;
            // 
            // colType
            // 
            this.colType.Header = "Type";
            this.colType.SortOrder = System.Windows.Forms.SortOrder.None;
            this.colType.TooltipText = null;
            this.colType.Width = 160;
            // 
            // colValue
            // 
            this.colValue.Header = "Value";
            this.colValue.SortOrder = System.Windows.Forms.SortOrder.None;
            this.colValue.TooltipText = null;
            this.colValue.Width = 320;
            // 
            // nodeIcon
            // 
            this.nodeIcon.DataPropertyName = "Icon";
            this.nodeIcon.LeftMargin = 1;
            this.nodeIcon.ParentColumn = this.colName;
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
            this.nodeType.DataPropertyName = "TypeName";
            this.nodeType.EditEnabled = false;
            this.nodeType.IncrementalSearchEnabled = true;
            this.nodeType.LeftMargin = 3;
            this.nodeType.ParentColumn = this.colType;
            this.nodeType.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // nodeValue
            // 
            this.nodeValue.DataPropertyName = "Value";
            this.nodeValue.EditEnabled = false;
            this.nodeValue.IncrementalSearchEnabled = true;
            this.nodeValue.LeftMargin = 3;
            this.nodeValue.ParentColumn = this.colValue;
            this.nodeValue.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // VariablesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.trvVariables);
            this.Controls.Add(this.emptyLabel);
            this.Name = "VariablesControl";
            this.Size = new System.Drawing.Size(577, 667);
            this.ResumeLayout(false);

        }

        #endregion

        private TreeViewAdv trvVariables;
        private TreeColumn colName;
        private TreeColumn colType;
        private TreeColumn colValue;
        private NodeIcon nodeIcon;
        private NodeTextBox nodeName;
        private NodeTextBox nodeType;
        private NodeTextBox nodeValue;
        private System.Windows.Forms.Label emptyLabel;
    }
}
