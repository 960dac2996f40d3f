/*
 * Creates the modeler side of an EDMX entity set. ToODataEntity makes a remote domain entity,
 * named uniquely in the service module's domain model, and an ODataEntity that links to it. It
 * then builds the key from the element type's key properties and registers both objects.
 * AssumeZenranixService reports whether the set's key is a single ID property.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
    public static class EdmxEntitySetExtensions
    {
        public static ODataEntity ToODataEntity(this IEdmxEntitySet entitySet, ConsumedODataService service)
        {
            var domainModel = service.GetModule().DomainModel;
            // The cleaned type name is made unique in the domain model, so an existing entity with
            // that name does not clash.
            var name = domainModel.GetUniqueEntityName(entitySet.ElementType.ValidName(), false);

            var domainEntity = new DomainModels.Entity(domainModel, name)
            {
                IsRemote = true,
                RemoteSource = "odata",
                RemoteSourceDocumentId = (DomainModels.RemoteEntitySourceDocumentIdentifier)service.Identifier
            };

            // The OData entity keeps the raw EDMX type name, while the domain entity gets the
            // cleaned, unique name.
            var odataEntity = new ODataEntity(service)
            {
                Name = entitySet.ElementType.Name,
                EntityId = domainEntity.Identifier,
                EntitySet = entitySet.Name
            };

            var key = new ODataKey(odataEntity);
            var parts = entitySet.ElementType.Key.ToODataKeyParts(key);
            key.Parts.AddRange(parts);
            odataEntity.Key = key;

            service.Entities.Add(odataEntity);
            service.GetModule().DomainModel.AddEntity(domainEntity);
            return odataEntity;
        }

        public static bool AssumeZenranixService(this IEdmxEntitySet entitySet)
        {
            // A key of (OrderID, LineNo) gives a count of 2 and returns false. Only a single key
            // property can qualify.
            var keys = entitySet.ElementType.Key.ToList();
            if (keys.Count != 1)
            {
                return false;
            }

            return keys.Single().AssumeZenranixID();
        }
    }
}
