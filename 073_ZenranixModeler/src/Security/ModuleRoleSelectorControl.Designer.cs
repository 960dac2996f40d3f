namespace Zenranix.Modeler.Security
{
    partial class ModuleRoleSelectorControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.lstUserRoles = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // chkSelectAll
            // 
            this.chkSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkSelectAll.AutoSize = true;
            this.chkSelectAll.Location = new System.Drawing.Point(0, 310);
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.Size = new System.Drawing.Size(120, 17);
            this.chkSelectAll.TabIndex = 3;
            this.chkSelectAll.Text = "Select / deselect all";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.Click += new System.EventHandler(this.chkSelectAll_Click);
            // 
            // lstUserRoles
            // 
            this.lstUserRoles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstUserRoles.CheckOnClick = true;
            this.lstUserRoles.Location = new System.Drawing.Point(0, 0);
            this.lstUserRoles.Name = "lstUserRoles";
            this.lstUserRoles.Size = new System.Drawing.Size(300, 304);
            this.lstUserRoles.TabIndex = 2;
            this.lstUserRoles.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstUserRoles_ItemCheck);
            // 
            // ModuleRoleSelectorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkSelectAll);
            this.Controls.Add(this.lstUserRoles);
            this.Name = "SelectUserRolesControl";
            this.Size = new System.Drawing.Size(300, 327);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox chkSelectAll;
        private System.Windows.Forms.CheckedListBox lstUserRoles;
    }
}
