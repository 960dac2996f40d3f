using System;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.FormEditorControls
{
	/// <summary>
	/// A mode in the state machine of the <see cref="FormEditorControl"/>: the control hands every
	/// canvas event (in canvas coordinates) to its current state. A state does nothing with an event
	/// it does not override.
	/// </summary>
	public abstract class EditState
	{
		protected readonly FormEditorControl formEditorControl;

		protected EditState(FormEditorControl formEditorControl, IKeysPressedProvider keysPressedProvider)
		{
			this.formEditorControl = formEditorControl;
			KeysPressedProvider = keysPressedProvider;
		}

		protected IKeysPressedProvider KeysPressedProvider { get; }

		internal virtual void Enter()
		{
		}

		internal virtual void Leave()
		{
		}

		internal virtual void Paint(Graphics graphics)
		{
		}

		internal virtual void LeftMouseDown(MouseEventArgs e)
		{
		}

		internal virtual void LeftMouseUp(MouseEventArgs e)
		{
		}

		internal virtual void LeftMouseDoubleClick(MouseEventArgs e)
		{
		}

		internal virtual void RightMouseDown(MouseEventArgs e)
		{
		}

		internal virtual void MouseMove(MouseEventArgs e)
		{
		}

		internal virtual void MouseLeave()
		{
		}

		internal virtual void KeyDown(KeyEventArgs e)
		{
		}

		internal virtual void KeyPress(KeyPressEventArgs e)
		{
		}

		internal virtual void DragOver(DragEventArgs e)
		{
		}

		internal virtual void DragDrop(DragEventArgs e)
		{
		}

		internal virtual void DragLeave(EventArgs e)
		{
		}

		internal virtual bool CanHandleEditAction(EditAction editAction)
		{
			return false;
		}

		internal virtual bool HandleEditAction(EditAction editAction)
		{
			return false;
		}

		/// <summary>
		/// An arrow key without modifiers; those move the selection.
		/// </summary>
		protected static bool IsArrowKey(Keys keys)
		{
			return keys == Keys.Up || keys == Keys.Down || keys == Keys.Left || keys == Keys.Right;
		}
	}
}
