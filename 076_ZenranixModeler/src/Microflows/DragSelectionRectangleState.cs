/*
 * Lets the user drag a rubber-band rectangle on the microflow canvas and, on release, turns the
 * objects inside it into the selection. The rectangle spans from the fixed mouse-down point to the
 * current Mouse, which the base class updates on every mouse event before these overrides act.
 * Releasing with the common modifier held adds to the selection. When nothing is enclosed, a
 * looped activity under the cursor is selected, or the selection is cleared. Otherwise the
 * enclosed objects replace the selection, and the editor then returns to the pointer state.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Utility;
using LoopedActivity = Zenranix.Modeler.Microflows.Loops.LoopedActivity;

namespace Zenranix.Modeler.Microflows
{
    internal class DragSelectionRectangleState : EditState
    {
        /// <summary>
        /// Fixed anchor corner of the rectangle; the base class's Mouse supplies the opposite,
        /// moving corner.
        /// </summary>
        private readonly Point mouseDownLocation;

        internal DragSelectionRectangleState(IMicroflowEditor editor, Point mouseDownLocation, IKeysPressedProvider keysPressedProvider)
            : base(editor, mouseDownLocation, keysPressedProvider)
        {
            this.mouseDownLocation = mouseDownLocation;
        }

        private static readonly Pen pen = new Pen(Color.Gray, 1);
        /// <summary>
        /// Alpha 20 of 255 gives a faint blue fill, so the objects under the rectangle stay
        /// visible.
        /// </summary>
        private static readonly Brush brush = new SolidBrush(Color.FromArgb(20, 0, 0, 255));
        
        internal override void Paint(Graphics g)
        {
            // Rebuilt on each paint from the anchor and the latest Mouse, so the drawn rectangle
            // follows the cursor.
            var rectangle = Util.GetRectangle(mouseDownLocation, Mouse);
            g.FillRectangle(brush, rectangle);
            g.DrawRectangle(pen, rectangle);
        }

        internal override void MouseMove(MouseEventArgs e)
        {
            base.MouseMove(e);
            Editor.Canvas.Invalidate();
        }
        internal override void MouseUp(MouseEventArgs e)
        {
            // Base call first, so Mouse holds the release point before the final rectangle is
            // computed.
            base.MouseUp(e);
            var rectangle = Util.GetRectangle(mouseDownLocation, Mouse);
            var objectsInsideRectangle = ObjectCollection.GetObjectsInsideRectangle(rectangle);
            // All is true for an empty selection, so the modifier also adds when nothing is
            // selected yet; any non-microflow object in the selection turns this into a plain
            // replace.
            if (KeysPressedProvider.CommonModifierPressed && Selection.Objects.All(o => o is IMicroflowObject))
            {
                Selection.AddMany(objectsInsideRectangle);
            }
            else if (objectsInsideRectangle.Count == 0)
            {
                // An empty rectangle, as after a simple click, can still select the looped
                // activity under the cursor.
                var button = Editor.FindObjectAt(e.Location, null) as LoopedActivity;
                if (button != null)
                {
                    Selection.Set(button);
                }
                else
                {
                    Selection.Clear();
                }
            }
            else
            {
                Selection.SetMany(objectsInsideRectangle);
            }

            // Runs after every branch, so a drag always ends this state.
            Editor.SelectPointer();
        }

        internal override void MouseDoubleClick(MouseEventArgs e)
        {
            base.MouseDoubleClick(e);
            // Selects a looped activity under the cursor before editing; otherwise the existing
            // selection is edited.
            var button = Editor.FindObjectAt(e.Location, null) as LoopedActivity;
            if (button != null)
            {
                Selection.Set(button);
            }
            Editor.EditSelection();
        }
    }
}
