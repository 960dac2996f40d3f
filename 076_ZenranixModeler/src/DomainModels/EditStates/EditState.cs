/*
 * Base for the editor's modes: it holds the editor and the last mouse location, exposes the
 * editor's view, model, selection and editable flag to subclasses, and gives every handler a
 * default. The mouse handlers only record e.Location into Mouse, so overrides call the base first
 * to read the current position. KeyDown on Escape runs LeaveState and then returns to the pointer
 * tool.
 */
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DomainModels.EditStates {
	/// <summary>
	/// Represents a mode in the state machine of the DomainModelEditor.
	/// </summary>
	class EditState {
		readonly DomainModelEditor editor;

		Point mouse;

		protected EditState(DomainModelEditor editor, Point mouse) {
			this.editor = editor;
			this.mouse = mouse;
		}

		protected DomainModelView DomainModelView {
			get { return editor.View; }
		}

		protected Point Mouse {
			get { return mouse; }
		}

		protected DomainModelEditor Editor {
			get { return editor; }
		}

		protected DomainModel DomainModel {
			get { return editor.DomainModel; }
		}

		protected Selection Selection {
			get { return editor.Selection; }
		}

		protected bool Editable {
			get { return DomainModel.Editable; }
		}

		#region virtual methods

		internal virtual void EnterState() {
		}

		/// <summary>
		/// In this class LeaveState runs from KeyDown on Escape, and subclasses override it to roll
		/// back work that is not finished.
		/// </summary>
		protected virtual void LeaveState() {
		}

		internal virtual void Paint(Graphics graphics) {
		}

		internal virtual void MouseDown(MouseEventArgs e) {
			this.mouse = e.Location;
		}

		internal virtual void MouseMove(MouseEventArgs e) {
			this.mouse = e.Location;
		}

		internal virtual void MouseUp(MouseEventArgs e) {
			this.mouse = e.Location;
		}

		internal virtual void RightMouseDown(MouseEventArgs e) {
			this.mouse = e.Location;
		}

		internal virtual void MouseDoubleClick(MouseEventArgs e) {
			this.mouse = e.Location;
		}

		internal virtual void Paste(ICopyable copyable) {
		}

		internal virtual void KeyDown(KeyEventArgs e) {
			if (e.KeyCode == Keys.Escape) {
				LeaveState();
				Editor.SelectPointer();
			}
		}

		internal virtual void KeyUp(KeyEventArgs e) {
		}

		internal virtual void KeyPress(KeyPressEventArgs e) {
		}
		#endregion
	}
}
