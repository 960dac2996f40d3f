using Zenranix.Modeler.Utility.Grids;

namespace Zenranix.Modeler.DomainModels
{
	partial class AssociationsControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
	private Grid grdAssociations;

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
			this.grdAssociations = new Zenranix.Modeler.Utility.Grids.Grid();
			this.SuspendLayout();
			// 
			// grdAssociations
			// 
			this.grdAssociations.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdAssociations.Location = new System.Drawing.Point(0, 0);
			this.grdAssociations.Name = "grdAssociations";
			this.grdAssociations.Size = new System.Drawing.Size(792, 366);
			this.grdAssociations.TabIndex = 0;
			// 
			// AssociationsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grdAssociations);
			this.Name = "AssociationsControl";
			this.Size = new System.Drawing.Size(792, 366);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
