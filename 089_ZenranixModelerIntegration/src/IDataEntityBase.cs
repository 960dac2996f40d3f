/*
 * Model interface for an entity-level data member that owns child members; Entity is annotated as
 * possibly null, so callers check it before use.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [ModelInterface("Integration", "DataEntityBase")]
    public interface IDataEntityBase : IDataMember
    {
        IList<IDataMember> ChildMembers { get; }
        EntityIdentifier EntityId { get; set; }
        string ExposedItemName { get; set; }
        string GetExposedItemName();

        [CanBeNull]
        IEntity Entity { get; }
    }
}
