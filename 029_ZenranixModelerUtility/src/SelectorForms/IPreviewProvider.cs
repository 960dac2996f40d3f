/*
 * A named object that can draw a preview of itself onto a Graphics surface.
 */
using System.Drawing;

namespace Zenranix.Modeler.Utility.SelectorForms
{
    public interface IPreviewProvider : INamedObject
    {
        void Draw(Graphics graphics);
    }
}
