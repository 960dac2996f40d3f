namespace Zenranix.Modeler.DataStorage.DataSets
{
	partial class DataSetEditor
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtQuery = new Zenranix.Modeler.Utility.TextEditor.TextEditorControl();
			this.grpParameters = new System.Windows.Forms.GroupBox();
			this.grdParameters = new Zenranix.Modeler.Utility.Grids.Grid();
			this.grpGeneral = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtDocumentation = new System.Windows.Forms.TextBox();
			this.grpQuery = new System.Windows.Forms.GroupBox();
			this.chkIgnoreErrors = new System.Windows.Forms.CheckBox();
			this.grdColumns = new Zenranix.Modeler.Utility.Grids.Grid();
			this.radJavaAction = new System.Windows.Forms.RadioButton();
			this.radOqlQuery = new System.Windows.Forms.RadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.grpParameters.SuspendLayout();
			this.grpGeneral.SuspendLayout();
			this.grpQuery.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtQuery
			// 
			this.txtQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtQuery.BackColor = System.Drawing.SystemColors.Control;
			this.txtQuery.Location = new System.Drawing.Point(6, 42);
			this.txtQuery.Name = "txtQuery";
			this.txtQuery.ReadOnly = false;
			this.txtQuery.Size = new System.Drawing.Size(1052, 350);
			this.txtQuery.TabIndex = 2;
			// 
			// grpParameters
			// 
			this.grpParameters.Controls.Add(this.grdParameters);
			this.grpParameters.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.grpParameters.Location = new System.Drawing.Point(0, 398);
			this.grpParameters.Name = "grpParameters";
			this.grpParameters.Size = new System.Drawing.Size(1064, 137);
			this.grpParameters.TabIndex = 2;
			this.grpParameters.TabStop = false;
			this.grpParameters.Text = "Parameters";
			// 
			// grdParameters
			// 
			this.grdParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grdParameters.Location = new System.Drawing.Point(6, 19);
			this.grdParameters.Name = "grdParameters";
			this.grdParameters.Size = new System.Drawing.Size(1052, 112);
			this.grdParameters.TabIndex = 0;
			// 
			// grpGeneral
			// 
			this.grpGeneral.Controls.Add(this.label1);
			this.grpGeneral.Controls.Add(this.txtDocumentation);
			this.grpGeneral.Dock = System.Windows.Forms.DockStyle.Top;
			this.grpGeneral.Location = new System.Drawing.Point(0, 0);
			this.grpGeneral.Name = "grpGeneral";
			this.grpGeneral.Size = new System.Drawing.Size(1064, 100);
			this.grpGeneral.TabIndex = 0;
			this.grpGeneral.TabStop = false;
			this.grpGeneral.Text = "General";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(79, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Documentation";
			// 
			// txtDocumentation
			// 
			this.txtDocumentation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtDocumentation.Location = new System.Drawing.Point(88, 16);
			this.txtDocumentation.Multiline = true;
			this.txtDocumentation.Name = "txtDocumentation";
			this.txtDocumentation.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDocumentation.Size = new System.Drawing.Size(970, 78);
			this.txtDocumentation.TabIndex = 3;
			// 
			// grpQuery
			// 
			this.grpQuery.Controls.Add(this.chkIgnoreErrors);
			this.grpQuery.Controls.Add(this.grdColumns);
			this.grpQuery.Controls.Add(this.radJavaAction);
			this.grpQuery.Controls.Add(this.radOqlQuery);
			this.grpQuery.Controls.Add(this.txtQuery);
			this.grpQuery.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpQuery.Location = new System.Drawing.Point(0, 0);
			this.grpQuery.Name = "grpQuery";
			this.grpQuery.Size = new System.Drawing.Size(1064, 398);
			this.grpQuery.TabIndex = 1;
			this.grpQuery.TabStop = false;
			this.grpQuery.Text = "Source";
			// 
			// chkIgnoreErrors
			// 
			this.chkIgnoreErrors.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.chkIgnoreErrors.AutoSize = true;
			this.chkIgnoreErrors.Location = new System.Drawing.Point(889, 20);
			this.chkIgnoreErrors.Name = "chkIgnoreErrors";
			this.chkIgnoreErrors.Size = new System.Drawing.Size(169, 17);
			this.chkIgnoreErrors.TabIndex = 3;
			this.chkIgnoreErrors.Text = "Ignore errors in this OQL query";
			this.chkIgnoreErrors.UseVisualStyleBackColor = true;
			this.chkIgnoreErrors.Visible = false;
			// 
			// grdColumns
			// 
			this.grdColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grdColumns.Location = new System.Drawing.Point(6, 42);
			this.grdColumns.Name = "grdColumns";
			this.grdColumns.Size = new System.Drawing.Size(1052, 350);
			this.grdColumns.TabIndex = 2;
			this.grdColumns.Visible = false;
			// 
			// radJavaAction
			// 
			this.radJavaAction.AutoSize = true;
			this.radJavaAction.Location = new System.Drawing.Point(89, 19);
			this.radJavaAction.Name = "radJavaAction";
			this.radJavaAction.Size = new System.Drawing.Size(80, 17);
			this.radJavaAction.TabIndex = 1;
			this.radJavaAction.Text = "Java action";
			this.radJavaAction.UseVisualStyleBackColor = true;
			// 
			// radOqlQuery
			// 
			this.radOqlQuery.AutoSize = true;
			this.radOqlQuery.Checked = true;
			this.radOqlQuery.Location = new System.Drawing.Point(7, 19);
			this.radOqlQuery.Name = "radOqlQuery";
			this.radOqlQuery.Size = new System.Drawing.Size(76, 17);
			this.radOqlQuery.TabIndex = 0;
			this.radOqlQuery.TabStop = true;
			this.radOqlQuery.Text = "OQL query";
			this.radOqlQuery.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Controls.Add(this.grpGeneral);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1064, 706);
			this.panel1.TabIndex = 4;
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.Controls.Add(this.grpQuery);
			this.panel2.Controls.Add(this.grpParameters);
			this.panel2.Location = new System.Drawing.Point(0, 100);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1064, 535);
			this.panel2.TabIndex = 4;
			// 
			// DataSetEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.panel1);
			this.Name = "DataSetEditor";
			this.Size = new System.Drawing.Size(1064, 706);
			this.grpParameters.ResumeLayout(false);
			this.grpGeneral.ResumeLayout(false);
			this.grpGeneral.PerformLayout();
			this.grpQuery.ResumeLayout(false);
			this.grpQuery.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private Utility.TextEditor.TextEditorControl txtQuery;
		private System.Windows.Forms.GroupBox grpParameters;
		private System.Windows.Forms.GroupBox grpGeneral;
		private System.Windows.Forms.TextBox txtDocumentation;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox grpQuery;
		private Utility.Grids.Grid grdParameters;
		private System.Windows.Forms.RadioButton radJavaAction;
		private System.Windows.Forms.RadioButton radOqlQuery;
		private Utility.Grids.Grid grdColumns;
		private System.Windows.Forms.CheckBox chkIgnoreErrors;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
	}
}
