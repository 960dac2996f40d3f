/*
 * Entity-based data type for a list; ToDataType returns DataType.List of the EntityId held by the
 * EntityType base, which rejects null.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataTypes
{
    [ModelClass(Container = "DataTypes", ShortName = "ListType", SdkName = "DataTypes$ListType")]
    public sealed class ListType : EntityType
    {
        public override DataType ToDataType()
        {
            return DataType.List(EntityId);
        }

        public ListType(IDocumentObject container, [NotNull] EntityIdentifier entityId) : base(container, entityId)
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
        private ListType(IDocumentObject container) : this(container, EntityIdentifier.FromString("Dummy.Entity"))
        {
        }

        public override string GetHelpPageName()
        {
            return "data-types";
        }
    }
}
