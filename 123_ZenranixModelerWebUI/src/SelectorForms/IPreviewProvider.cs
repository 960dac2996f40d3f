/*
 * A named object that can paint a preview onto a supplied GDI+ Graphics surface.
 */
using System.Drawing;

using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.SelectorForms
{
    public interface IPreviewProvider : INamedObject
    {
        void Draw(Graphics graphics);
    }
}
