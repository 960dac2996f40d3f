using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Drawing;
using Zenranix.Modeler.DomainModels;
using IKeysPressedProvider = Zenranix.Modeler.Utility.IKeysPressedProvider;

namespace Zenranix.Modeler.Core.View.DomainModels
{
	/// <summary>
	/// Represents a mode in the state machine of the DomainModelEditor. The editor hands every
	/// canvas event to the current state; every mouse hook updates Mouse, so Paint and the other
	/// members see the latest position.
	/// </summary>
	internal class EditState
	{
		protected EditState(DomainModelEditor editor, PointF mouse, IKeysPressedProvider keysPressedProvider)
		{
			Editor = editor;
			Mouse = mouse;
			KeysPressedProvider = keysPressedProvider;
		}

		/// <summary>
		/// The last mouse position this state saw; the pointer state that follows starts there.
		/// </summary>
		internal PointF Mouse { get; private set; }

		protected DomainModelEditor Editor { get; }

		protected IKeysPressedProvider KeysPressedProvider { get; }

		protected DomainModelView DomainModelView => Editor.View;

		protected DomainModel DomainModel => Editor.DomainModel;

		protected Selection Selection => Editor.Selection;

		protected bool Editable => DomainModel.Editable;

		internal virtual void EnterState()
		{
		}

		protected virtual void LeaveState()
		{
		}

		internal virtual void Paint(IGraphics graphics, RectangleF visibleRect)
		{
		}

		internal virtual void MouseDown(PointF point)
		{
			Mouse = point;
		}

		internal virtual void MouseMove(PointF point)
		{
			Mouse = point;
		}

		internal virtual void MouseUp(MouseEventArgs e)
		{
			Mouse = e.Location;
		}

		internal virtual void RightMouseDown(MouseEventArgs e)
		{
			Mouse = e.Location;
		}

		internal virtual void MouseDoubleClick(MouseEventArgs e)
		{
			Mouse = e.Location;
		}

		internal virtual void Paste(IDomainView domainView)
		{
		}

		/// <summary>
		/// Escape calls LeaveState before returning to the pointer, so states with a pending
		/// transaction roll it back.
		/// </summary>
		internal virtual void KeyDown(KeyEventArgs e)
		{
			if (e.KeyData == Keys.Escape)
			{
				LeaveState();
				Editor.SelectPointer();
			}
		}

		internal virtual void KeyUp(KeyEventArgs e)
		{
		}

		internal virtual void KeyPress(KeyEventArgs e)
		{
		}
	}
}
