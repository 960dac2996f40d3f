/*
 * Factory that makes an IGraphics from an Eto Graphics, from a tabbed editor, or from a Bitmap.
 */
using Eto.Drawing;
using Zenranix.Modeler.Core.View.Editors;

namespace Zenranix.Modeler.Core.View.Drawing
{
    public interface IGraphicsFactory
    {
        IGraphics Create(Graphics graphics);

        IGraphics Create(ITabbedEditor control);

        IGraphics FromImage(Bitmap bitmap);
    }
}
