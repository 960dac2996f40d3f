/*
 * A rectangle that responds to clicks and receives the clicked location.
 */
using System.Drawing;

namespace Zenranix.Modeler.FormEditorControls
{
    public interface IClickableRegion
    {
        Rectangle ClickRectangle { get; }
        void Click(Point location);
    }
}
