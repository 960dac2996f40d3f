using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.Microflows.Actions
{
	partial class ChangeActionItemForm
	{
		private System.ComponentModel.IContainer components = null;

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
			this.grpType = new System.Windows.Forms.GroupBox();
			this.rbnRemove = new System.Windows.Forms.RadioButton();
			this.rbnAdd = new System.Windows.Forms.RadioButton();
			this.rbnSet = new System.Windows.Forms.RadioButton();
			this.grpValue = new System.Windows.Forms.GroupBox();
			this.btnGenerate = new System.Windows.Forms.Button();
			this.txtExpression = new Zenranix.Modeler.Utility.TextEditor.TextEditorControl();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cmbMember = new System.Windows.Forms.ComboBox();
			this.grpType.SuspendLayout();
			this.grpValue.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpType
			// 
			this.grpType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.grpType.Controls.Add(this.rbnRemove);
			this.grpType.Controls.Add(this.rbnAdd);
			this.grpType.Controls.Add(this.rbnSet);
			this.grpType.Location = new System.Drawing.Point(6, 64);
			this.grpType.Name = "grpType";
			this.grpType.Size = new System.Drawing.Size(636, 42);
			this.grpType.TabIndex = 1;
			this.grpType.TabStop = false;
			this.grpType.Text = "Type";
			// 
			// rbnRemove
			// 
			this.rbnRemove.AutoSize = true;
			this.rbnRemove.Enabled = false;
			this.rbnRemove.Location = new System.Drawing.Point(103, 19);
			this.rbnRemove.Name = "rbnRemove";
			this.rbnRemove.Size = new System.Drawing.Size(65, 17);
			this.rbnRemove.TabIndex = 2;
			this.rbnRemove.Text = "Remove";
			this.rbnRemove.UseVisualStyleBackColor = true;
			// 
			// rbnAdd
			// 
			this.rbnAdd.AutoSize = true;
			this.rbnAdd.Enabled = false;
			this.rbnAdd.Location = new System.Drawing.Point(53, 19);
			this.rbnAdd.Name = "rbnAdd";
			this.rbnAdd.Size = new System.Drawing.Size(44, 17);
			this.rbnAdd.TabIndex = 1;
			this.rbnAdd.Text = "Add";
			this.rbnAdd.UseVisualStyleBackColor = true;
			// 
			// rbnSet
			// 
			this.rbnSet.AutoSize = true;
			this.rbnSet.Checked = true;
			this.rbnSet.Location = new System.Drawing.Point(6, 19);
			this.rbnSet.Name = "rbnSet";
			this.rbnSet.Size = new System.Drawing.Size(41, 17);
			this.rbnSet.TabIndex = 0;
			this.rbnSet.TabStop = true;
			this.rbnSet.Text = "Set";
			this.rbnSet.UseVisualStyleBackColor = true;
			// 
			// grpValue
			// 
			this.grpValue.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.grpValue.Controls.Add(this.btnGenerate);
			this.grpValue.Controls.Add(this.txtExpression);
			this.grpValue.Location = new System.Drawing.Point(6, 112);
			this.grpValue.Name = "grpValue";
			this.grpValue.Size = new System.Drawing.Size(636, 366);
			this.grpValue.TabIndex = 2;
			this.grpValue.TabStop = false;
			this.grpValue.Text = "Value";
			// 
			// btnGenerate
			// 
			this.btnGenerate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnGenerate.Location = new System.Drawing.Point(567, 11);
			this.btnGenerate.Name = "btnGenerate";
			this.btnGenerate.Size = new System.Drawing.Size(63, 23);
			this.btnGenerate.TabIndex = 0;
			this.btnGenerate.Text = "Generate";
			this.btnGenerate.UseVisualStyleBackColor = true;
			this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
			// 
			// txtExpression
			// 
			this.txtExpression.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtExpression.BackColor = System.Drawing.SystemColors.Control;
			this.txtExpression.Location = new System.Drawing.Point(6, 36);
			this.txtExpression.Name = "txtExpression";
			this.txtExpression.Size = new System.Drawing.Size(624, 324);
			this.txtExpression.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(486, 484);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(567, 484);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cmbMember);
			this.groupBox1.Location = new System.Drawing.Point(6, 4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(636, 54);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Member";
			// 
			// cmbMember
			// 
			this.cmbMember.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.cmbMember.DisplayMember = "Caption";
			this.cmbMember.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbMember.FormattingEnabled = true;
			this.cmbMember.Location = new System.Drawing.Point(6, 19);
			this.cmbMember.Name = "cmbMember";
			this.cmbMember.Size = new System.Drawing.Size(624, 21);
			this.cmbMember.TabIndex = 0;
			this.cmbMember.SelectedIndexChanged += new System.EventHandler(this.cmbMember_SelectedIndexChanged);
			// 
			// ChangeActionItemForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(648, 513);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.grpValue);
			this.Controls.Add(this.grpType);
			this.MinimumSize = new System.Drawing.Size(326, 365);
			this.Name = "ChangeActionItemForm";
			this.Text = "Edit Change Item";
			this.Shown += new System.EventHandler(this.ChangeActionItemForm_Shown);
			this.grpType.ResumeLayout(false);
			this.grpType.PerformLayout();
			this.grpValue.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.GroupBox grpType;
		private System.Windows.Forms.RadioButton rbnRemove;
		private System.Windows.Forms.RadioButton rbnAdd;
		private System.Windows.Forms.RadioButton rbnSet;
		private System.Windows.Forms.GroupBox grpValue;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private TextEditorControl txtExpression;
		private System.Windows.Forms.Button btnGenerate;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox cmbMember;
	}
}
