/*
 * Model element holding the ordered list of parts that make up an entity key. The list is created
 * once in the constructor and exposed only through the getter, so parts are added and removed on
 * that same list.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "EntityKey", SdkName = "DomainModels$EntityKey")]
    public sealed class EntityKey : DocumentObject<IDocumentObject>
    {
        public EntityKey(IDocumentObject container)
            : base(container)
        {
            parts = new List<EntityKeyPart>();
        }

        private readonly IList<EntityKeyPart> parts;

        [ModelProperty("Parts", RetentionType.Public, SdkName = "parts", IsPublic = true)]
        public IList<EntityKeyPart> Parts
        {
            get { return parts; }
        }
    }
}
