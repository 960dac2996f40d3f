/*
 * Cache contract returning an image for raw bytes that may be null.
 */
using Eto.Drawing;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.Images
{
    public interface IDesignTimeImageCache
    {
        Image GetOrCreateImage([CanBeNull] byte[] imageData);
    }
}
