/*
 * A do-nothing assist view: it draws nothing, ignores mouse input, never claims a click and has
 * nothing to release on disposal.
 */
using System.Drawing;
using Zenranix.Modeler.Microflows.ZenranixAssist;

namespace Zenranix.Modeler.ObleVio.View
{
	internal class EmptyZenranixAssistView : IZenranixAssistView
	{
		public void Dispose()
		{
		}

		public bool CanHandleClick(Point location) => false;

		public void MouseClick(Point location)
		{
		}

		public void MouseMove(Point location)
		{
		}

		public void Draw(Graphics graphics)
		{
		}
	}
}
