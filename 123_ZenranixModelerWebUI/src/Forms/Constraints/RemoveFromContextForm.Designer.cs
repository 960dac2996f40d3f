namespace Zenranix.Modeler.WebUI.Forms.Constraints
{
	using System.ComponentModel;
	using System.Windows.Forms;

	public partial class RemoveFromContextForm
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TreeView trvEntities;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.RadioButton radAll;
		private System.Windows.Forms.RadioButton radSelected;

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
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
			this.components = new System.ComponentModel.Container();
			this.trvEntities = new System.Windows.Forms.TreeView();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.radAll = new System.Windows.Forms.RadioButton();
			this.radSelected = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			//
			// trvEntities
			//
			this.trvEntities.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
			this.trvEntities.CheckBoxes = true;
			this.trvEntities.ImageIndex = 0;
			this.trvEntities.ImageList = this.imageList;
			this.trvEntities.Location = new System.Drawing.Point(6, 29);
			this.trvEntities.Name = "trvEntities";
			this.trvEntities.SelectedImageIndex = 0;
			this.trvEntities.Size = new System.Drawing.Size(340, 414);
			this.trvEntities.TabIndex = 0;
			this.trvEntities.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.trvEntities_BeforeCheck);
			//
			// imageList
			//
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			//
			// btnOK
			//
			this.btnOK.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(190, 449);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			// btnCancel
			//
			this.btnCancel.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(271, 449);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			//
			// radAll
			//
			this.radAll.AutoSize = true;
			this.radAll.Location = new System.Drawing.Point(6, 6);
			this.radAll.Name = "radAll";
			this.radAll.Size = new System.Drawing.Size(36, 17);
			this.radAll.TabIndex = 3;
			this.radAll.TabStop = true;
			this.radAll.Text = "All";
			this.radAll.UseVisualStyleBackColor = true;
			this.radAll.CheckedChanged += new System.EventHandler(this.radAll_CheckedChanged);
			//
			// radSelected
			//
			this.radSelected.AutoSize = true;
			this.radSelected.Location = new System.Drawing.Point(48, 6);
			this.radSelected.Name = "radSelected";
			this.radSelected.Size = new System.Drawing.Size(67, 17);
			this.radSelected.TabIndex = 4;
			this.radSelected.TabStop = true;
			this.radSelected.Text = "Selected";
			this.radSelected.UseVisualStyleBackColor = true;
			//
			// RemoveFromContextForm
			//
			this.AcceptButton = btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = btnCancel;
			this.ClientSize = new System.Drawing.Size(352, 478);
			this.Controls.Add(this.radSelected);
			this.Controls.Add(this.radAll);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.trvEntities);
			this.Name = "RemoveFromContextForm";
			this.Text = "Remove From Context";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
