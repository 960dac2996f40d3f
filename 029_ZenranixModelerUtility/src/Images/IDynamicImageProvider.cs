/*
 * Supplies an image through a read-only property.
 */
using System.Drawing;

namespace Zenranix.Modeler.Utility.Images
{
    public interface IDynamicImageProvider 
    {
        Image Image { get; }
    }
}
