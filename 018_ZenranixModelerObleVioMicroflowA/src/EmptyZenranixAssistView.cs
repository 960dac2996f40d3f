/*
 * Implements the assist view interface with no behaviour: nothing is drawn, mouse moves and clicks
 * are ignored, CanHandleClick always returns false, and Dispose frees nothing.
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
