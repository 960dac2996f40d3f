/*
 * Describes image collections as a named document type. Its display name is "Image collection",
 * and CreateIdentifier builds an ImageCollectionIdentifier from the module's own identifier and
 * the given name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Images
{
    [Service]
    public class ImageCollectionType : NamedDocumentType<MxImageCollection>
    {
        public override LocalizableString Name => (LocalizableString)"Image collection";
        public override Identifier CreateIdentifier(IModule module, string name) => new ImageCollectionIdentifier(module.Identifier, name);
    }
}
