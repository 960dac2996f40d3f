/*
 * Base for the microflow editor's input modes: it holds the editor, the key-state provider and the
 * last known mouse position. Each mouse handler writes the event location into Mouse, so overrides
 * that call base first see the current point. The helper properties read through the editor on
 * every access and so always reflect the current microflow, canvas and selection. Escape runs the
 * state's LeaveState cleanup and then switches the editor back to the pointer state.
 */
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
    internal abstract class EditState
    {
        protected EditState(IMicroflowEditor editor, Point mouse, IKeysPressedProvider keysPressedProvider)
        {
            Editor = editor;
            Mouse = mouse;
            KeysPressedProvider = keysPressedProvider;
        }

        protected IKeysPressedProvider KeysPressedProvider { get; }

        public Point Mouse { get; private set; }
        /// <summary>
        /// Grid-snapped copy of Mouse, recomputed on every read.
        /// </summary>
        protected Point GridMouse => Util.SnapToGrid(Mouse);
        protected int ZoomPercentage => Editor.Canvas.ZoomPercentage;
        protected IMicroflowEditor Editor { get; }
        protected MicroflowBase Microflow => Editor.Microflow;
        /// <summary>
        /// The cast throws InvalidCastException if the microflow's collection is of another type.
        /// </summary>
        protected MicroflowObjectCollection ObjectCollection => (MicroflowObjectCollection) Microflow.ObjectCollection;
        protected Selection Selection => Editor.Selection;

        internal virtual void EnterState()
        {
        }

        /// <summary>
        /// Cleanup hook that runs on Escape before the editor leaves this state; it is empty here.
        /// </summary>
        protected virtual void LeaveState()
        {
        }

        internal virtual void Paint(Graphics graphics) {}

        internal virtual void MouseDown(MouseEventArgs e)
        {
            Mouse = e.Location;
        }

        internal virtual void MouseMove(MouseEventArgs e)
        {
            Mouse = e.Location;
            // Repaints on every move, so the Paint overrides draw with the new position.
            Editor.InvalidateCanvas();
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

        internal virtual void KeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // The cleanup runs before the editor switches state, while this state's data is
                // still intact.
                LeaveState();
                Editor.SelectPointer();
            }
        }

        internal virtual void KeyPress(KeyPressEventArgs e) {}
    }
}
