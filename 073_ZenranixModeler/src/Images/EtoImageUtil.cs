/*
 * Converts image references and base64 text into Eto.Drawing images for the UI layer. A missing
 * reference or text that cannot be decoded yields null instead of throwing.
 */
using System;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Images
{
    [UseAcrossLayers]
    [Helper]
    public static class EtoImageUtil
    {
        [CanBeNull]
        public static Image ToEtoImage([CanBeNull] this IIdentifier<MxImage> imageId, [NotNull] IHasContext context)
        {
            var image = imageId.Resolve(context);
            // An image id that does not resolve gives null through the null-conditional access,
            // not an exception.
            return image?.EtoImage;
        }

        [CanBeNull]
        public static Image FromBase64String([CanBeNull] string base64String)
        {
            if (string.IsNullOrEmpty(base64String))
            {
                return null;
            }

            try
            {
                return new Bitmap(Convert.FromBase64String(base64String));
            }
            catch (Exception)
            {
                // Bad base64 and bytes that Bitmap cannot read are both reported as null.
                return null;
            }
        }
    }
}
