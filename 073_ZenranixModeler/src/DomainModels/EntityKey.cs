/*
 * Holds the ordered list of key parts for the document object that contains it. The list is
 * created once in the constructor and returned directly by Parts, so callers change the key by
 * editing that list.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "EntityKey", SdkName = "DomainModels$EntityKey")]
    public sealed class EntityKey: DocumentObject<IDocumentObject>
    {
        private readonly IList<EntityKeyPart> parts;

        public EntityKey(IDocumentObject container) : base(container)
        {
            parts = new List<EntityKeyPart>();
        }

        [ModelProperty("Parts", RetentionType.NotEmpty, SdkName = "parts", IsPublic = true)]
        public IList<EntityKeyPart> Parts { get { return parts; } }
    }
}
