/*
 * Entity-based data type for a single object; ToDataType returns DataType.Object of the EntityId
 * held by the EntityType base, which rejects null.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes
{
    [ModelClass(Container = "DataTypes", ShortName = "ObjectType", SdkName = "DataTypes$ObjectType")]
    public sealed class ObjectType : EntityType
    {
        public override DataType ToDataType()
        {
            return DataType.Object(EntityId);
        }

        public ObjectType(IDocumentObject container, [NotNull] EntityIdentifier entityId) : base(container, entityId)
        {
            if (entityId == null)
            {
                throw new System.ArgumentNullException("entityId");
            }
        }

        /// <summary>
        /// Marked UsedImplicitly, this constructor passes the fixed identifier "Dummy.Entity" so
        /// the non-null checks succeed when only a container is supplied.
        /// </summary>
        [UsedImplicitly]
        private ObjectType(IDocumentObject container) : this(container, EntityIdentifier.FromString("Dummy.Entity"))
        {
        }

        public override string GetHelpPageName()
        {
            return "data-types";
        }
    }
}
