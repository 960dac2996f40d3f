/*
 * Switches an entity between two consumed OData sources. MakeNonReadable sets an
 * ODataEntityTypeSource and turns persistable storage off, while MakeReadable sets an
 * ODataRemoteEntitySource and turns it on. Both then copy the schema capabilities onto every
 * mapped attribute that has a schema attribute.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration.ODataServices.Consume;

public static class EntityExtensions
{
    public static void MakeNonReadable(this IEntity entity, ConsumedODataServiceIdentifier serviceId,
        DataContract.Schema.IEntity schemaEntity)
    {
        var newSource = new ODataEntityTypeSource(entity, schemaEntity, serviceId);
        SetSource(entity, newSource, false);
    }

    public static void MakeReadable(this IEntity entity, ConsumedODataServiceIdentifier serviceId,
        DataContract.Schema.IEntity schemaEntity)
    {
        var newSource = new ODataRemoteEntitySource(entity, schemaEntity, serviceId);
        SetSource(entity, newSource, true);
    }

    private static void SetSource(this IEntity entity, EntitySource newSource, bool isPersistable)
    {
        // The cast below requires the generalization base to be a NoGeneralization. Any other type
        // throws InvalidCastException after Source has already been replaced.
        entity.Source = newSource;
        ((NoGeneralization)entity.GeneralizationBase).PersistableStorage = isPersistable;
        
        // Only attributes whose value is an ODataMappedValue are touched.
        entity.Attributes
            .Select(a => a.Value)
            .OfType<ODataMappedValue>()
            .ForEach(mappedValue =>
            {
                // Mapped values without a schema attribute keep their current capability flags.
                if (mappedValue.SchemaAttribute is not null)
                {
                    mappedValue.SetCapabilities(mappedValue.SchemaAttribute);
                }
            });
    }

    private static void SetCapabilities(this ODataMappedValue value, DataContract.Schema.IAttribute schemaAttribute)
    {
        value.Filterable = schemaAttribute.Filterable;
        value.Sortable = schemaAttribute.Sortable;
        value.Updatable = schemaAttribute.Updatable;
        value.Creatable = schemaAttribute.Creatable;
    }
}
