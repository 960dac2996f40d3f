using System;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Zenranix.Modeler.Utility
{
    public static class ResourceUtility
    {
        /// <summary>
        /// The image embedded in the program under the given name, relative to its root namespace
        /// ("Theming.Resources.Icons.MoveRight@1,5x.png" is the resource
        /// "Zenranix.Modeler.Theming.Resources.Icons.MoveRight@1,5x.png"). Throws when there is no
        /// such resource.
        /// </summary>
        public static Image LoadDrawingImageFromEmbeddedResources(string resourceName)
        {
            var assembly = typeof(ResourceUtility).Assembly;
            var fullName = assembly.GetManifestResourceNames()
                .FirstOrDefault(name => name == resourceName || name.EndsWith("." + resourceName, StringComparison.Ordinal));
            if (fullName == null)
            {
                throw new FileNotFoundException($"No embedded resource '{resourceName}' in {assembly.GetName().Name}.");
            }

            // GDI+ reads the image's stream for as long as the image lives, so the bytes are kept
            // in a stream of their own that is not closed.
            var bytes = new MemoryStream();
            using (var stream = assembly.GetManifestResourceStream(fullName))
            {
                stream.CopyTo(bytes);
            }
            bytes.Position = 0;
            return Image.FromStream(bytes);
        }
    }
}
