namespace Zenranix.Modeler.Utility {
	
	partial class DetailsForm
	{
		private System.ComponentModel.IContainer components;
		private BetterTextBox txtDetails;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnDetails;
		private System.Windows.Forms.Panel pnlIcon;
		private System.Windows.Forms.Button btnCopyDetails;
		
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{
			lblMessage = new System.Windows.Forms.Label();
			btnClose = new System.Windows.Forms.Button();
			btnDetails = new System.Windows.Forms.Button();
			pnlIcon = new System.Windows.Forms.Panel();
			btnCopyDetails = new System.Windows.Forms.Button();
			txtDetails = new Zenranix.Modeler.Utility.BetterTextBox();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			lblMessage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			lblMessage.Location = new System.Drawing.Point(50, 9);
			lblMessage.Name = "lblMessage";
			lblMessage.Size = new System.Drawing.Size(410, 54);
			lblMessage.TabIndex = 1;
			lblMessage.Text = "Message";
			// 
			// btnClose
			// 
			btnClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnClose.Location = new System.Drawing.Point(385, 66);
			btnClose.Name = "btnClose";
			btnClose.Size = new System.Drawing.Size(75, 23);
			btnClose.TabIndex = 4;
			btnClose.Text = "Close";
			btnClose.UseVisualStyleBackColor = true;
			// 
			// btnDetails
			// 
			btnDetails.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			btnDetails.Location = new System.Drawing.Point(304, 66);
			btnDetails.Name = "btnDetails";
			btnDetails.Size = new System.Drawing.Size(75, 23);
			btnDetails.TabIndex = 3;
			btnDetails.Text = "Details >>";
			btnDetails.UseVisualStyleBackColor = true;
			btnDetails.Click += new System.EventHandler(btnDetails_Click);
			// 
			// pnlIcon
			// 
			pnlIcon.BackColor = System.Drawing.Color.Transparent;
			pnlIcon.Location = new System.Drawing.Point(12, 9);
			pnlIcon.Name = "pnlIcon";
			pnlIcon.Size = new System.Drawing.Size(32, 32);
			pnlIcon.TabIndex = 0;
			pnlIcon.Visible = false;
			// 
			// btnCopyDetails
			// 
			btnCopyDetails.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			btnCopyDetails.Location = new System.Drawing.Point(223, 66);
			btnCopyDetails.Name = "btnCopyDetails";
			btnCopyDetails.Size = new System.Drawing.Size(75, 23);
			btnCopyDetails.TabIndex = 2;
			btnCopyDetails.Text = "Copy details";
			btnCopyDetails.UseVisualStyleBackColor = true;
			btnCopyDetails.Click += new System.EventHandler(btnCopyDetails_Click);
			// 
			// txtDetails
			// 
			txtDetails.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			txtDetails.Location = new System.Drawing.Point(12, 95);
			txtDetails.Multiline = true;
			txtDetails.Name = "txtDetails";
			txtDetails.ReadOnly = true;
			txtDetails.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			txtDetails.Size = new System.Drawing.Size(448, 125);
			txtDetails.TabIndex = 5;
			txtDetails.Visible = false;
			// 
			// DetailsForm
			// 
			this.AcceptButton = btnClose;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = btnClose;
			this.ClientSize = new System.Drawing.Size(472, 101);
			this.Controls.Add(btnCopyDetails);
			this.Controls.Add(pnlIcon);
			this.Controls.Add(btnDetails);
			this.Controls.Add(btnClose);
			this.Controls.Add(lblMessage);
			this.Controls.Add(txtDetails);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(1024, 135);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(400, 135);
			this.Name = "DetailsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Title";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
