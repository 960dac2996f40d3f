/*
 * Hosts a ModalEditorControl in a dialog with OK, Cancel and Help buttons, and commits the
 * control's document when OK is accepted. The constructor widens the form to the editor's width.
 * It places the editor either through a conflict status bar or straight into the panel, and
 * resizes the form whenever the editor reports a new preferred height. On Load the form is
 * positioned, and on Shown the editor is told it is visible and may focus an element. OK first
 * asks the editor's BeforeOK, then either hands the change to a running global transaction or
 * saves the unit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;
namespace Zenranix.Modeler.Common {
	public sealed partial class ModalEditorForm : ModelerForm {
		private readonly ModalEditorControl editorControl;
		private readonly FocusInfo focusInfo;
		private readonly IStorageUI storageUI;
		/// <summary>
		/// Built from the editor's document; when it has a value that is visible, AddConflictBar
		/// places the editor instead of the plain panel.
		/// </summary>
		private readonly Zenranix.Modeler.Utility.Option<Control> conflictBar;
		private System.ComponentModel.IContainer components = null;
		private Panel pnlEditorControl;
		private ToolTip tooltip;
		private Button btnOK;
		private Button btnCancel;
		private Button btnHelp;

		public ModalEditorForm(ModalEditorControl editorControl, FocusInfo focusInfo, IStorageUI storageUI, IConflictStatusBarControlFactory conflictStatusBarControlFactory) {
			this.editorControl = editorControl;
			this.focusInfo = focusInfo;
			this.storageUI = storageUI;
			this.InitializeComponent();
			// A read-only editor gets only a Close button; OK is hidden, and if it is triggered
			// anyway (it is the AcceptButton) it forwards to Cancel.
			if (!editorControl.Editable) {
				this.btnOK.Visible = false;
				this.btnCancel.Text = "Close";
			}
			this.Text = editorControl.FormTitle;
			editorControl.TabIndex = 0;
			editorControl.TabStop = true;
			editorControl.Dock = DockStyle.Fill;
			// From here on, every preferred-height change of the editor re-runs ReheightForm.
			editorControl.PreferredHeightChanged += editorControl_PreferredHeightChanged;
			// The panel is anchored on all sides, so growing the form by the width difference
			// grows the panel to the editor's width; e.g. a 590-wide editor and a 338-wide panel
			// add 252 to the form width.
			int dW = editorControl.Width - this.pnlEditorControl.Width;
			this.Width = this.Size.Width + dW;
			this.ReheightForm();
			this.conflictBar = conflictStatusBarControlFactory.CreateStatusBarControl(editorControl.Document);
			if (this.conflictBar.HasValue && this.conflictBar.Value.Visible) {
				this.AddConflictBar();
			}
			else {
				this.pnlEditorControl.Controls.Add(editorControl);
			}
			if (editorControl is ModalPropertiesEditorControl) {
				// Adds a DPI-scaled 6 pixels of panel height for properties editors only.
				this.pnlEditorControl.Height += DpiUtil.DpiAware(6);
			}
		}

		private void ModalEditorFormOnLoad(object sender, EventArgs e) {
			this.btnHelp.Image = new Bitmap(Icons.Help, SizeUtil.DefaultIconSize.Width,
			SizeUtil.DefaultIconSize.Height);
			// StartPosition is Manual, so this location is the one the form opens at; the editor's
			// MaxFormHeight is passed along with the form size.
			this.Location = Modeler.UIFramework.WindowLocationProvider.GetInitialLocation(this, this.Width,
			this.Height, editorControl.MaxFormHeight);
		}

		private void editorControl_PreferredHeightChanged() {
			this.ReheightForm();
		}

		private void EditorForm_Shown(object sender, System.EventArgs e) {
			this.editorControl.Shown();
			if (this.focusInfo.HasFocusElement)
				this.editorControl.FocusElement(this.focusInfo);
		}

		private void btnOK_Click(object sender, System.EventArgs e) {
			if (!this.editorControl.Editable) {
				this.btnCancel.PerformClick();
				return;
			}
			// When BeforeOK returns false the dialog stays open with nothing saved.
			if (!this.editorControl.BeforeOK()) {
				return;
			}
			IDocument document = this.editorControl.Document;
			// Inside a global transaction the change is handed to the transaction manager through
			// the document's undo manager instead of being saved now.
			if (ModelerCore.GlobalTransactionManager.InTransaction)
				ModelerCore.GlobalTransactionManager.HandleChange(document.UndoManager);
			else
				this.storageUI.SaveUnit(document.GetProject(), document, null);
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnHelp_Click(object sender, EventArgs e) {
			OpenHelpPage();
		}

		protected override string GetHelpPageName() {
			return this.editorControl.Document.GetHelpPageName();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null))
				this.components.Dispose();
			base.Dispose(disposing);
		}

  #region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.pnlEditorControl = new System.Windows.Forms.Panel();
			this.tooltip = new System.Windows.Forms.ToolTip(this.components);
			this.btnHelp = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// btnOK
			//
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnOK.Location = new System.Drawing.Point(176, 299);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			// btnCancel
			//
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(257, 299);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			//
			// pnlEditorControl
			//
			this.pnlEditorControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				    | System.Windows.Forms.AnchorStyles.Left)
				    | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlEditorControl.Location = new System.Drawing.Point(0, 0);
			this.pnlEditorControl.Name = "pnlEditorControl";
			this.pnlEditorControl.Size = new System.Drawing.Size(338, 293);
			this.pnlEditorControl.TabIndex = 0;
			//
			// btnHelp
			//
			this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.btnHelp.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnHelp.Location = new System.Drawing.Point(6, 299);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(26, 23);
			this.btnHelp.TabIndex = 3;
			this.btnHelp.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tooltip.SetToolTip(this.btnHelp, "Help (F1)");
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			//
			// ModalEditorForm
			//
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(338, 328);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.pnlEditorControl);
			this.MaximizeBox = true;
			this.Name = "ModalEditorForm";
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "EditorForm";
			this.FormClosed += EditorForm_Closed;
			this.Load += new EventHandler(this.ModalEditorFormOnLoad);
			this.Shown += new System.EventHandler(this.EditorForm_Shown);
			this.ResumeLayout(false);
		}
  #endregion
	}
}
