using System;
using System.Windows.Forms;

namespace Zenranix.Modeler.Common {
	/// <summary>
	/// The rest of ModalEditorForm (src/Common/ModalEditorForm.cs): fitting the form to the editor's preferred height,
	/// the conflict bar above the editor and the closing handler its designer code wires up.
	/// </summary>
	public sealed partial class ModalEditorForm {
		/// <summary>
		/// Grows or shrinks the form by the difference between what the editor (and a shown conflict bar) wants and
		/// what the editor panel has; an editor's MaxFormHeight other than 0 caps the form's height.
		/// </summary>
		private void ReheightForm() {
			int conflictBarHeight = this.conflictBar.HasValue && this.conflictBar.Value.Visible ? this.conflictBar.Value.Height : 0;
			int newHeight = this.Height + this.editorControl.PreferredHeight + conflictBarHeight - this.pnlEditorControl.Height;
			if (this.editorControl.MaxFormHeight > 0) {
				newHeight = Math.Min(newHeight, this.editorControl.MaxFormHeight);
			}
			this.Height = newHeight;
		}

		/// <summary>
		/// The conflict bar takes the top of the editor panel and the editor fills the rest (the control added last
		/// docks first).
		/// </summary>
		private void AddConflictBar() {
			Control bar = this.conflictBar.Value;
			bar.Dock = DockStyle.Top;
			this.pnlEditorControl.Controls.Add(this.editorControl);
			this.pnlEditorControl.Controls.Add(bar);
			this.ReheightForm();
		}

		private void EditorForm_Closed(object sender, FormClosedEventArgs e) {
			this.editorControl.PreferredHeightChanged -= this.editorControl_PreferredHeightChanged;
			this.editorControl.Closed();
		}
	}
}
