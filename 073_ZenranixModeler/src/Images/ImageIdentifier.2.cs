/*
 * Identifies an image by its parent collection's identifier plus the image name. The stored text
 * form is parsed with a module part and then a collection part. Name lookups search the parent
 * collection's Images list. Property grids edit it through ImageUITypeEditor.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Images
{
    [Editor(typeof(ImageUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public class ImageIdentifier : IdentifierWithParent<ImageIdentifier, MxImage, MxImageCollection>
    {
        public ImageIdentifier(Identifier<MxImageCollection> parentId, string name) : base(parentId, name)
        {
        }

        [FromStorage]
        public static new ImageIdentifier FromString(string text)
        {
            return FromString<ImageIdentifier>(text, typeof(ModuleIdentifier), typeof(ImageCollectionIdentifier));
        }

        protected override IEnumerable<MxImage> GetObjectsInSameScope(MxImageCollection parent)
        {
            // The same-scope candidates are exactly the collection's images.
            return parent.Images;
        }
    }
}
