/*
 * Do-nothing assist view returned when the container can't use assist: it draws nothing and
 * ignores all input.
 */
using System.Drawing;
using Zenranix.Modeler.Microflows.ZenranixAssist;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
	internal class EmptyZenranixAssistView : IZenranixAssistView
	{
		public void Dispose()
		{
		}

		public bool CanHandleClick(Point location)
		{
			// Returning false means this view never takes a click.
			return false;
		}

		public void MouseClick(Point location)
		{
		}

		public void MouseMove(Point location)
		{
		}

		public void Draw(Graphics graphics)
		{
		}

		public void OnDragOver()
		{
		}

		public void OnDragDrop()
		{
		}
	}
}
