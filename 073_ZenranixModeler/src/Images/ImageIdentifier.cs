/*
 * Identifies one image by its collection's identifier and the image name. FromString parses stored
 * text using the module and collection identifier types as the parent chain, and
 * GetObjectsInSameScope hands the base class the collection's images to search.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Images
{
    public class ImageIdentifier : IdentifierWithParent<ImageIdentifier, MxImage, MxImageCollection>
    {
        public ImageIdentifier(Identifier<MxImageCollection> parentId, string name) : base(parentId, name) { }
        
        [FromStorage]
        public static ImageIdentifier FromString(string text) => 
            FromString<ImageIdentifier>(text, typeof(Projects.ModuleIdentifier), typeof(ImageCollectionIdentifier));
        
        protected override IEnumerable<MxImage> GetObjectsInSameScope(MxImageCollection parent) => parent.Images;
    }
}
