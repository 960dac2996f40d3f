/*
 * Exposes the static ImageRegistry.Get lookup through the injectable IImageRegistryService
 * interface.
 */
using System.Drawing;

namespace Zenranix.Modeler.Utility
{
    [Service]
    class ImageRegistryService : IImageRegistryService
    {
        public Image Get(object obj)
        {
            return ImageRegistry.Get(obj);
        }
    }
}
