// The contract between the microflow editor (076 MicroflowEditor) and the Logic Bot canvas view of this part;
// written here, in the namespace its callers use, as 076 declares it.
using System;
using System.Drawing;

namespace Zenranix.Modeler.Microflows.ZenranixAssist
{
    public interface IZenranixAssistView : IDisposable
    {
        /// <summary>
        /// Lets the canvas decide whether a click goes to the panel before calling MouseClick.
        /// </summary>
        bool CanHandleClick(Point location);

        void MouseClick(Point location);

        void MouseMove(Point location);

        void Draw(Graphics graphics);

        void OnDragOver();

        void OnDragDrop();
    }
}
