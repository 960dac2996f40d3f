using System;
using System.Drawing;
using System.Linq;

namespace Zenranix.Modeler.Theming
{
    /// <summary>
    /// Loads the icons of <see cref="Icons"/> by name, sized for the screen's DPI: the embedded
    /// "&lt;name&gt;.png" resource of this assembly when there is one, else a blank (transparent)
    /// placeholder of that size, as the icon images are not in this source tree. Written from its
    /// caller, Icons.
    /// </summary>
    internal static class ImageLoader
    {
        public static Image LoadImage(string name, int size)
        {
            var pixels = size.DpiAware();
            var assembly = typeof(ImageLoader).Assembly;
            var resourceName = assembly.GetManifestResourceNames()
                .FirstOrDefault(n => n.EndsWith("." + name + ".png", StringComparison.OrdinalIgnoreCase));
            if (resourceName == null)
            {
                return new Bitmap(pixels, pixels);
            }

            using (var stream = assembly.GetManifestResourceStream(resourceName))
            using (var image = Image.FromStream(stream))
            {
                return new Bitmap(image, pixels, pixels);
            }
        }
    }
}
