namespace Zenranix.Modeler.Integration.View
{
    partial class ImportSelectXsdElementsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox cmbRootElement;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private Aga.Controls.Tree.TreeColumn colName;
        private Aga.Controls.Tree.TreeColumn colType;
        private Aga.Controls.Tree.TreeColumn colOccurrence;
        private Aga.Controls.Tree.NodeControls.NodeCheckBox nodeIsChecked;
        private Aga.Controls.Tree.NodeControls.NodeTextBox nodeName;
        private Aga.Controls.Tree.NodeControls.NodeTextBox nodeType;
        private Aga.Controls.Tree.NodeControls.NodeTextBox nodeOccurrence;
        private System.Windows.Forms.TextBox txtXmlSchema;
        private System.Windows.Forms.Button btnSelectXmlSchema;
        private Aga.Controls.Tree.TreeColumn colNamespaceUri;
        private Aga.Controls.Tree.NodeControls.NodeTextBox nodeNamespaceUri;
        private System.Windows.Forms.RadioButton radXmlSchema;
        private System.Windows.Forms.RadioButton radWebServiceOperation;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnSelectWsdlFile;
        private System.Windows.Forms.TextBox txtWebServiceOperation;
        private System.Windows.Forms.GroupBox groupBox2;
        private SelectXsdElementsControl selectXsdElementsControl;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbRootElement = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.colName = new Aga.Controls.Tree.TreeColumn();
            this.colType = new Aga.Controls.Tree.TreeColumn();
            this.colOccurrence = new Aga.Controls.Tree.TreeColumn();
            this.colNamespaceUri = new Aga.Controls.Tree.TreeColumn();
            this.nodeIsChecked = new Aga.Controls.Tree.NodeControls.NodeCheckBox();
            this.nodeName = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.nodeType = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.nodeOccurrence = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.nodeNamespaceUri = new Aga.Controls.Tree.NodeControls.NodeTextBox();
            this.txtXmlSchema = new System.Windows.Forms.TextBox();
            this.btnSelectXmlSchema = new System.Windows.Forms.Button();
            this.radXmlSchema = new System.Windows.Forms.RadioButton();
            this.radWebServiceOperation = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSelectWsdlFile = new System.Windows.Forms.Button();
            this.txtWebServiceOperation = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.selectXsdElementsControl = new SelectXsdElementsControl();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbRootElement
            // 
            this.cmbRootElement.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbRootElement.DisplayMember = "LocalName";
            this.cmbRootElement.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRootElement.FormattingEnabled = true;
            this.cmbRootElement.Location = new System.Drawing.Point(577, 19);
            this.cmbRootElement.Name = "cmbRootElement";
            this.cmbRootElement.Size = new System.Drawing.Size(300, 21);
            this.cmbRootElement.TabIndex = 4;
            this.cmbRootElement.SelectedIndexChanged += new System.EventHandler(this.cmbRootElement_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(530, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Start at";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(733, 537);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(814, 537);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // colName
            // 
            this.colName.Header = "Name";
            this.colName.SortOrder = System.Windows.Forms.SortOrder.None;
            this.colName.TooltipText = null;
            this.colName.Width = 400;
            // 
            // colType
            // 
            this.colType.Header = "XML Type";
            this.colType.SortOrder = System.Windows.Forms.SortOrder.None;
            this.colType.TooltipText = null;
            this.colType.Width = 140;
            // 
            // colOccurrence
            // 
            this.colOccurrence.Header = "Occurrence";
            this.colOccurrence.SortOrder = System.Windows.Forms.SortOrder.None;
            this.colOccurrence.TooltipText = null;
            this.colOccurrence.Width = 80;
            // 
            // colNamespaceUri
            // 
            this.colNamespaceUri.Header = "Namespace URI";
            this.colNamespaceUri.SortOrder = System.Windows.Forms.SortOrder.None;
            this.colNamespaceUri.TooltipText = null;
            this.colNamespaceUri.Width = 220;
            // 
            // nodeIsChecked
            // 
            this.nodeIsChecked.DataPropertyName = "IsChecked";
            this.nodeIsChecked.LeftMargin = 1;
            this.nodeIsChecked.ParentColumn = this.colName;
            // 
            // nodeName
            // 
            this.nodeName.DataPropertyName = "Name";
            this.nodeName.EditEnabled = false;
            this.nodeName.IncrementalSearchEnabled = true;
            this.nodeName.LeftMargin = 2;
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
            // nodeOccurrence
            // 
            this.nodeOccurrence.DataPropertyName = "Occurrence";
            this.nodeOccurrence.EditEnabled = false;
            this.nodeOccurrence.IncrementalSearchEnabled = true;
            this.nodeOccurrence.LeftMargin = 3;
            this.nodeOccurrence.ParentColumn = this.colOccurrence;
            this.nodeOccurrence.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // nodeNamespaceUri
            // 
            this.nodeNamespaceUri.DataPropertyName = "Namespace";
            this.nodeNamespaceUri.EditEnabled = false;
            this.nodeNamespaceUri.IncrementalSearchEnabled = true;
            this.nodeNamespaceUri.LeftMargin = 3;
            this.nodeNamespaceUri.ParentColumn = this.colNamespaceUri;
            this.nodeNamespaceUri.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // txtXmlSchema
            // 
            this.txtXmlSchema.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtXmlSchema.Location = new System.Drawing.Point(145, 19);
            this.txtXmlSchema.Name = "txtXmlSchema";
            this.txtXmlSchema.ReadOnly = true;
            this.txtXmlSchema.Size = new System.Drawing.Size(300, 20);
            this.txtXmlSchema.TabIndex = 1;
            // 
            // btnSelectXmlSchema
            // 
            this.btnSelectXmlSchema.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectXmlSchema.Location = new System.Drawing.Point(451, 19);
            this.btnSelectXmlSchema.Name = "btnSelectXmlSchema";
            this.btnSelectXmlSchema.Size = new System.Drawing.Size(64, 20);
            this.btnSelectXmlSchema.TabIndex = 2;
            this.btnSelectXmlSchema.Text = "Select...";
            this.btnSelectXmlSchema.UseVisualStyleBackColor = true;
            this.btnSelectXmlSchema.Click += new System.EventHandler(this.btnSelectXmlSchema_Click);
            // 
            // radXmlSchema
            // 
            this.radXmlSchema.AutoSize = true;
            this.radXmlSchema.Checked = true;
            this.radXmlSchema.Location = new System.Drawing.Point(6, 20);
            this.radXmlSchema.Name = "radXmlSchema";
            this.radXmlSchema.Size = new System.Drawing.Size(87, 17);
            this.radXmlSchema.TabIndex = 0;
            this.radXmlSchema.TabStop = true;
            this.radXmlSchema.Text = "XML schema";
            this.radXmlSchema.UseVisualStyleBackColor = true;
            this.radXmlSchema.CheckedChanged += new System.EventHandler(this.rad_CheckedChanged);
            // 
            // radWebServiceOperation
            // 
            this.radWebServiceOperation.AutoSize = true;
            this.radWebServiceOperation.Location = new System.Drawing.Point(6, 47);
            this.radWebServiceOperation.Name = "radWebServiceOperation";
            this.radWebServiceOperation.Size = new System.Drawing.Size(132, 17);
            this.radWebServiceOperation.TabIndex = 5;
            this.radWebServiceOperation.Text = "Web service operation";
            this.radWebServiceOperation.UseVisualStyleBackColor = true;
            this.radWebServiceOperation.CheckedChanged += new System.EventHandler(this.rad_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.btnSelectWsdlFile);
            this.groupBox1.Controls.Add(this.txtWebServiceOperation);
            this.groupBox1.Controls.Add(this.radXmlSchema);
            this.groupBox1.Controls.Add(this.radWebServiceOperation);
            this.groupBox1.Controls.Add(this.btnSelectXmlSchema);
            this.groupBox1.Controls.Add(this.txtXmlSchema);
            this.groupBox1.Controls.Add(this.cmbRootElement);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(883, 73);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "XSD source";
            // 
            // btnSelectWsdlFile
            // 
            this.btnSelectWsdlFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectWsdlFile.Enabled = false;
            this.btnSelectWsdlFile.Location = new System.Drawing.Point(813, 46);
            this.btnSelectWsdlFile.Name = "btnSelectWsdlFile";
            this.btnSelectWsdlFile.Size = new System.Drawing.Size(64, 20);
            this.btnSelectWsdlFile.TabIndex = 7;
            this.btnSelectWsdlFile.Text = "Select...";
            this.btnSelectWsdlFile.UseVisualStyleBackColor = true;
            this.btnSelectWsdlFile.Click += new System.EventHandler(this.btnSelectWsdlFile_Click);
            // 
            // txtWebServiceOperation
            // 
            this.txtWebServiceOperation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtWebServiceOperation.Enabled = false;
            this.txtWebServiceOperation.Location = new System.Drawing.Point(145, 46);
            this.txtWebServiceOperation.Name = "txtWebServiceOperation";
            this.txtWebServiceOperation.ReadOnly = true;
            this.txtWebServiceOperation.Size = new System.Drawing.Size(662, 20);
            this.txtWebServiceOperation.TabIndex = 6;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.selectXsdElementsControl);
            this.groupBox2.Location = new System.Drawing.Point(6, 85);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(883, 446);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "XSD elements";
            // 
            // selectXsdElementsControl
            // 
            this.selectXsdElementsControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.selectXsdElementsControl.Location = new System.Drawing.Point(6, 19);
            this.selectXsdElementsControl.Name = "selectXsdElementsControl";
            this.selectXsdElementsControl.Size = new System.Drawing.Size(871, 421);
            this.selectXsdElementsControl.TabIndex = 0;
            // 
            // ImportSelectXsdElementsForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(895, 566);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Name = "SelectXsdElementsForm";
            this.Text = "Select XSD Elements";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
