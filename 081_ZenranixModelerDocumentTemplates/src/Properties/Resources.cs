using System.Drawing;

namespace Zenranix.Modeler.DocumentTemplates.Properties
{
    /// <summary>
    /// The images of the document templates part. The part's resource file is not in the tree, so
    /// each image is a blank placeholder of the usual icon size.
    /// </summary>
    internal static class Resources
    {
        private static Image documentTemplate;

        internal static Image DocumentTemplate => documentTemplate ??= new Bitmap(16, 16);
    }
}
