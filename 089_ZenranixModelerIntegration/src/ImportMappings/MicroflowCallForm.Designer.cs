namespace Zenranix.Modeler.Integration.ImportMappings {
	partial class MicroFlowCallForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.txtMicroFlowId = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSelectMicroFlow = new System.Windows.Forms.Button();
            this.grdMappings = new System.Windows.Forms.DataGridView();
            this.colParameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colParameterType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdMappings)).BeginInit();
            this.SuspendLayout();
            // 
            // txtMicroFlowId
            // 
            this.txtMicroFlowId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMicroFlowId.Location = new System.Drawing.Point(74, 6);
            this.txtMicroFlowId.Name = "txtMicroFlowId";
            this.txtMicroFlowId.ReadOnly = true;
            this.txtMicroFlowId.Size = new System.Drawing.Size(387, 20);
            this.txtMicroFlowId.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Microflow";
            // 
            // btnSelectMicroFlow
            // 
            this.btnSelectMicroFlow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectMicroFlow.Location = new System.Drawing.Point(467, 6);
            this.btnSelectMicroFlow.Name = "btnSelectMicroFlow";
            this.btnSelectMicroFlow.Size = new System.Drawing.Size(60, 20);
            this.btnSelectMicroFlow.TabIndex = 2;
            this.btnSelectMicroFlow.Text = "Select...";
            this.btnSelectMicroFlow.UseVisualStyleBackColor = true;
            this.btnSelectMicroFlow.Click += new System.EventHandler(this.btnSelectMicroFlow_Click);
            // 
            // grdMappings
            // 
            this.grdMappings.AllowUserToAddRows = false;
            this.grdMappings.AllowUserToDeleteRows = false;
            this.grdMappings.AllowUserToResizeRows = false;
            this.grdMappings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdMappings.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.grdMappings.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grdMappings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdMappings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colParameter,
            this.colParameterType,
            this.colValue});
            this.grdMappings.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.grdMappings.Location = new System.Drawing.Point(6, 32);
            this.grdMappings.Name = "grdMappings";
            this.grdMappings.RowHeadersVisible = false;
            this.grdMappings.Size = new System.Drawing.Size(521, 213);
            this.grdMappings.TabIndex = 3;
            // 
            // colParameter
            // 
            this.colParameter.HeaderText = "Parameter";
            this.colParameter.Name = "colParameter";
            this.colParameter.ReadOnly = true;
            // 
            // colParameterType
            // 
            this.colParameterType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colParameterType.HeaderText = "Type";
            this.colParameterType.Name = "colParameterType";
            this.colParameterType.ReadOnly = true;
            // 
            // colValue
            // 
            this.colValue.HeaderText = "Argument";
            this.colValue.Name = "colValue";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(371, 251);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(452, 251);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // MicroFlowCallForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(533, 280);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grdMappings);
            this.Controls.Add(this.btnSelectMicroFlow);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtMicroFlowId);
            this.Name = "MicroFlowCallForm";
            this.Text = "Microflow To Obtain Object";
            this.Shown += new System.EventHandler(this.MicroFlowCallForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.grdMappings)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private System.Windows.Forms.TextBox txtMicroFlowId;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSelectMicroFlow;
        private System.Windows.Forms.DataGridView grdMappings;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colParameter;
        private System.Windows.Forms.DataGridViewTextBoxColumn colParameterType;
        private System.Windows.Forms.DataGridViewComboBoxColumn colValue;
	}
}
