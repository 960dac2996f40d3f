/*
 * A concrete entity data member. It is matched to other members by entity identifier, and it
 * counts as sortable or filterable when at least one child member is.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("WebServices", "DataEntityImpl", SdkName = "WebServices$DataEntity")]
    public sealed class DataEntity : DataEntityBase, IDataEntity
    {
        public DataEntity(IDocumentObject container, EntityIdentifier entityId) : this(container)
        {
            EntityId = entityId;
        }

        public override void Check(IProblems problems)
        {
        }

        /// <summary>
        /// Only other IDataEntity members can match, so an attribute with the same identifier never
        /// does.
        /// </summary>
        public override bool Compare(IDataMember otherDataMember)
        {
            var otherDataEntity = otherDataMember as IDataEntity;
            if (otherDataEntity == null)
            {
                return false;
            }
            // The comparison uses Identifier's equality, not any EntityIdentifier overload.
            return otherDataEntity.EntityId == EntityId;
        }

        /// <summary>
        /// Example: children [unsortable, sortable] give true. An entity with no children is
        /// neither sortable nor filterable.
        /// </summary>
        public override bool IsSortable => ChildMembers.Any(dataMember => dataMember.IsSortable);

        public override bool IsFilterable => ChildMembers.Any(dataMember => dataMember.IsFilterable);

        public DataEntity(IDocumentObject container) : base(container)
        {
            // default constructor required for standard instantiation from model.
        }
    }
}
