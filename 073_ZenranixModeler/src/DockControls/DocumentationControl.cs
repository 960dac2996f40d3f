/*
 * Shows the Documentation text of one selected object in a read-only text box and lets the user
 * edit it in a dialog. SetObject stores the selection, enables or disables the Edit button and
 * sets the dock title. btnEdit_Click checks that the object's module can be edited, opens a string
 * editor and writes the result through UndoManager. Closing the project clears the selection.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DockControls
{
    public class DocumentationControl : ModelerDockControl
    {
        private IDocumentedObject selection;
    	private System.ComponentModel.IContainer components;
    	private TextBox txtComments;
    	private Zenranix.Modeler.Utility.ToolStripEx toolbar;
    	private ToolStripButton btnEdit;

        public DocumentationControl()
		{
            InitializeComponent();
            btnEdit.Image = Icons.Edit;
            this.selection = null;
		}

		protected override void ProjectClosed(IProject project)
		{
            SetObject(null, false);
		}

		/// <summary>
		/// enableEdit is used only when obj is not null; null disables Edit, empties the text and
		/// resets the title. DockControlContainer must already be set through Init.
		/// </summary>
		public void SetObject(IDocumentedObject obj, bool enableEdit)
		{
			this.selection = obj;
			if (this.selection != null)
			{
				btnEdit.Enabled = enableEdit;
                txtComments.Text = this.selection.Documentation;
                this.DockControlContainer.SetDockTitle(this, "Documentation for " + obj.TypeAndName(true, true));
            }
			else
			{
				btnEdit.Enabled = false;
				txtComments.Text = "";
				this.DockControlContainer.SetDockTitle(this, "Documentation");
			}
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			if (this.selection == null)
				return;
            // Objects without a module skip the editability check. A true result from
            // ShowErrorDialog stops the edit.
            IModule module = this.selection.GetModule();
            if (module != null && ModuleUtil.CheckEditable(module).ShowErrorDialog())
                return;

            // The dialog starts from the text box contents, which were copied from Documentation
            // in SetObject.
            StringEditorForm form = new StringEditorForm("Edit documentation", txtComments.Text);
            if (DialogUtils.ShowDialog(form))
            {
                // The assignment runs inside UndoManager.Do so it can be undone. The text box is
                // not refreshed here.
                UndoManager.Do(this.selection, "edit documentation", () => this.selection.Documentation = form.Text);
            }
        }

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
            this.txtComments = new System.Windows.Forms.TextBox();
            this.toolbar = new Zenranix.Modeler.Utility.ToolStripEx();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.toolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtComments
            // 
            this.txtComments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtComments.Location = new System.Drawing.Point(0, 55);
            this.txtComments.Margin = new System.Windows.Forms.Padding(6);
            this.txtComments.Multiline = true;
            this.txtComments.Name = "txtComments";
            this.txtComments.ReadOnly = true;
            this.txtComments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtComments.Size = new System.Drawing.Size(1134, 437);
            this.txtComments.TabIndex = 0;
            // 
            // toolbar
            // 
            this.toolbar.ClickThrough = true;
            this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnEdit});
            this.toolbar.Location = new System.Drawing.Point(0, 0);
            this.toolbar.Name = "toolbar";
            this.toolbar.Size = new System.Drawing.Size(1134, 55);
            this.toolbar.SuppressHighlighting = false;
            this.toolbar.TabIndex = 9;
            this.toolbar.Text = "toolStrip1";
            // 
            // btnEdit
            // 
            this.btnEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(59, 36);
            this.btnEdit.Text = "Edit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // DocumentationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtComments);
            this.Controls.Add(this.toolbar);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "DocumentationControl";
            this.Size = new System.Drawing.Size(1134, 492);
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
