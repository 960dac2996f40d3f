/*
 * One component of an entity key, made of a name, a remote name and an attribute type. A new part
 * starts with both names set to the empty default and with a LongAttributeType owned by the part.
 */
using System;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Common;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "EntityKeyPart", SdkName = "DomainModels$EntityKeyPart")]
    public sealed class EntityKeyPart : DocumentObject<EntityKey>, IElement, IHasContext, INamedDocumentObject, IHelpPageNameProvider
    {
        public const string DEFAULT_NAME = "";

        public string RemoteName { get; set; } = DEFAULT_NAME;

        public EntityKeyPart(EntityKey container) : base(container)
        {
            name = DEFAULT_NAME;
            type = new LongAttributeType(this);
        }

        private string name;
        private IAttributeType type;


        [ModelProperty("Name", RetentionType.Public, SdkName = "name", IsPublic = true)]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [ModelProperty("Type", RetentionType.Public, SdkName = "type", IsPublic = true)]
        public IAttributeType Type
        {
            get { return type; }
            // Rejects null and re-parents the assigned type to this part, so the type's Container
            // matches the part that holds it. The constructor bypasses this setter and passes the
            // part to the type's constructor instead.
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                type = value;
                value.Container = this;
            }
        }
    }
}
