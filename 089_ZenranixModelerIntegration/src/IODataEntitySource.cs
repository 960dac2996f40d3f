/*
 * Links a domain model entity, exposed as Container, to an entity type in a consumed OData
 * service. That entity type is identified by the source document id, the remote id and the entity
 * type name. The interface exposes the schema entity and its attributes, a settable key, and the
 * problems found.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    public interface IODataEntitySource : IDocumentObject
    {
        /// <summary>
        /// Two different IEntity types appear here: Container is the domain model entity, while
        /// SchemaEntity comes from the data contract schema.
        /// </summary>
        DomainModels.IEntity Container { get; }
        
        ConsumedODataServiceIdentifier SourceDocumentId { get; }
        RemoteId RemoteId { get; }
        string EntityTypeName { get; }

        ConsumedODataService ConsumedODataService { get; }
        DataContract.Schema.IEntity SchemaEntity { get; }
        ODataKey Key { get; set; }
        IEnumerable<IAttribute> SchemaAttributes { get; }
        IEnumerable<Problem> GetProblems();
    }
}
