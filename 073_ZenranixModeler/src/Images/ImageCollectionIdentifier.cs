/*
 * Identifies an image collection document by the identifier of its parent module and its own name.
 * Beyond the constructor, it adds nothing to the generic named-document identifier base.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Images
{
    [UINameAttribute("Image collection")]
    public class ImageCollectionIdentifier : NamedDocumentIdentifier<ImageCollectionIdentifier, MxImageCollection>
    {
        public ImageCollectionIdentifier(ModuleIdentifier parentId, string name) : base(parentId, name) { }
    }
}
