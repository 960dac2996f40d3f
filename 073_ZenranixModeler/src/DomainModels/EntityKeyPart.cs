/*
 * One named, typed part of an EntityKey. A new part starts with an empty name and a
 * LongAttributeType owned by the part. Assigning Type rejects null and sets the new type's
 * Container to this part, so the type always points back to its holder. RemoteName is a plain
 * auto-property, also starting empty, and carries no model property attribute.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "EntityKeyPart", SdkName = "DomainModels$EntityKeyPart")]
    public sealed class EntityKeyPart : DocumentObject<EntityKey>, INamedDocumentObject
    {
        public const string DEFAULT_NAME = "";

        private string name;
        private IAttributeType type;

        public EntityKeyPart(EntityKey container) : base(container)
        {
            name = DEFAULT_NAME;
            type = new LongAttributeType(this);
        }

        [ModelProperty("Name", RetentionType.NotEmpty, SdkName = "name", IsPublic = true)]
        public string Name { get { return name; }  set { name = value; } }

        [ModelProperty("Type", RetentionType.NotEmpty, SdkName = "type", IsPublic = true)]
        public IAttributeType Type
        {
            get { return type; }
            set
            {
                // Null is rejected before the field is written, so a failed assignment leaves the
                // current type in place.
                if (value == null) { throw new System.ArgumentNullException("value"); }
                type = value;
                // The type's Container is repointed after the field is set; a type moved here from
                // another part now names this part as its container.
                value.Container = this;
            }
        }

        public string RemoteName { get; set; } = DEFAULT_NAME;
    }
}
