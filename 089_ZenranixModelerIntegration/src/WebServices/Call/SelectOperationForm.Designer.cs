namespace Zenranix.Modeler.Integration.WebServices.Call
{
	partial class SelectOperationForm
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
		    this.trvOperations = new Aga.Controls.Tree.TreeViewAdv();
		    this.nodeIcon = new Aga.Controls.Tree.NodeControls.NodeIcon();
		    this.nodeName = new Aga.Controls.Tree.NodeControls.NodeTextBox();
		    this.btnCancel = new System.Windows.Forms.Button();
		    this.btnSelect = new System.Windows.Forms.Button();
		    this.panel1 = new System.Windows.Forms.Panel();
		    this.webOperationInfo = new System.Windows.Forms.WebBrowser();
		    this.btnNone = new System.Windows.Forms.Button();
		    this.btnNew = new System.Windows.Forms.Button();
		    this.panel1.SuspendLayout();
		    this.SuspendLayout();
		    // 
		    // trvOperations
		    // 
		    this.trvOperations.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
		                                                                      | System.Windows.Forms.AnchorStyles.Left));
		    this.trvOperations.BackColor = System.Drawing.SystemColors.Window;
		    this.trvOperations.DefaultToolTipProvider = null;
		    this.trvOperations.DragDropMarkColor = System.Drawing.Color.Black;
		    this.trvOperations.LineColor = System.Drawing.SystemColors.ControlDark;
		    this.trvOperations.Location = new System.Drawing.Point(6, 6);
		    this.trvOperations.Model = null;
		    this.trvOperations.Name = "trvOperations";
		    this.trvOperations.NodeControls.Add(this.nodeIcon);
		    this.trvOperations.NodeControls.Add(this.nodeName);
		    this.trvOperations.SelectedNode = null;
		    this.trvOperations.Size = new System.Drawing.Size(280, 405);
		    this.trvOperations.TabIndex = 0;
		    this.trvOperations.Text = "trvOperations";
		    this.trvOperations.NodeMouseDoubleClick +=
		        new System.EventHandler<Aga.Controls.Tree.TreeNodeAdvMouseEventArgs>(this.trvOperations_NodeMouseDoubleClick);
		    this.trvOperations.SelectionChanged += new System.EventHandler(this.trvOperations_SelectionChanged);
		    // 
		    // nodeIcon
		    // 
		    this.nodeIcon.DataPropertyName = "Image";
		    this.nodeIcon.LeftMargin = 1;
		    this.nodeIcon.ParentColumn = null;
		    // 
		    // nodeName
		    // 
		    this.nodeName.DataPropertyName = "Name";
		    this.nodeName.EditEnabled = false;
		    this.nodeName.IncrementalSearchEnabled = true;
		    this.nodeName.LeftMargin = 3;
		    this.nodeName.ParentColumn = null;
		    this.nodeName.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
		    // 
		    // btnCancel
		    // 
		    this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		    this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		    this.btnCancel.Location = new System.Drawing.Point(577, 417);
		    this.btnCancel.Name = "btnCancel";
		    this.btnCancel.Size = new System.Drawing.Size(75, 23);
		    this.btnCancel.TabIndex = 5;
		    this.btnCancel.Text = "Cancel";
		    this.btnCancel.UseVisualStyleBackColor = true;
		    // 
		    // btnSelect
		    // 
		    this.btnSelect.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		    this.btnSelect.Enabled = false;
		    this.btnSelect.Location = new System.Drawing.Point(334, 417);
		    this.btnSelect.Name = "btnSelect";
		    this.btnSelect.Size = new System.Drawing.Size(75, 23);
		    this.btnSelect.TabIndex = 2;
		    this.btnSelect.Text = "Select";
		    this.btnSelect.UseVisualStyleBackColor = true;
		    this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
		    // 
		    // panel1
		    // 
		    this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
		                                                                  | System.Windows.Forms.AnchorStyles.Left)
		                                                                 | System.Windows.Forms.AnchorStyles.Right)));
		    this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		    this.panel1.Controls.Add(this.webOperationInfo);
		    this.panel1.Location = new System.Drawing.Point(292, 6);
		    this.panel1.Name = "panel1";
		    this.panel1.Size = new System.Drawing.Size(360, 405);
		    this.panel1.TabIndex = 1;
		    // 
		    // webOperationInfo
		    // 
		    this.webOperationInfo.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.webOperationInfo.Location = new System.Drawing.Point(0, 0);
		    this.webOperationInfo.MinimumSize = new System.Drawing.Size(20, 20);
		    this.webOperationInfo.Name = "webOperationInfo";
		    this.webOperationInfo.Size = new System.Drawing.Size(356, 401);
		    this.webOperationInfo.TabIndex = 0;
		    // 
		    // btnNone
		    // 
		    this.btnNone.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		    this.btnNone.Location = new System.Drawing.Point(496, 417);
		    this.btnNone.Name = "btnNone";
		    this.btnNone.Size = new System.Drawing.Size(75, 23);
		    this.btnNone.TabIndex = 4;
		    this.btnNone.Text = "None";
		    this.btnNone.UseVisualStyleBackColor = true;
		    this.btnNone.Click += new System.EventHandler(this.btnNone_Click);
		    // 
		    // btnNew
		    // 
		    this.btnNew.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		    this.btnNew.Location = new System.Drawing.Point(415, 417);
		    this.btnNew.Name = "btnNew";
		    this.btnNew.Size = new System.Drawing.Size(75, 23);
		    this.btnNew.TabIndex = 3;
		    this.btnNew.Text = "New";
		    this.btnNew.UseVisualStyleBackColor = true;
		    this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
		    // 
		    // SelectOperationForm
		    // 
		    this.AcceptButton = this.btnSelect;
		    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.CancelButton = this.btnCancel;
		    this.ClientSize = new System.Drawing.Size(658, 446);
		    this.Controls.Add(this.btnNew);
		    this.Controls.Add(this.btnNone);
		    this.Controls.Add(this.panel1);
		    this.Controls.Add(this.btnSelect);
		    this.Controls.Add(this.btnCancel);
		    this.Controls.Add(this.trvOperations);
		    this.Name = "SelectOperationForm";
		    this.Text = "Select Web Service Operation";
		    this.panel1.ResumeLayout(false);
		    this.ResumeLayout(false);
		}

		#endregion

	    private Aga.Controls.Tree.TreeViewAdv trvOperations;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnSelect;
		private Aga.Controls.Tree.NodeControls.NodeIcon nodeIcon;
		private Aga.Controls.Tree.NodeControls.NodeTextBox nodeName;
		private System.Windows.Forms.Panel panel1;
	    private System.Windows.Forms.WebBrowser webOperationInfo;
	    private System.Windows.Forms.Button btnNone;
	    private System.Windows.Forms.Button btnNew;
	}
}
