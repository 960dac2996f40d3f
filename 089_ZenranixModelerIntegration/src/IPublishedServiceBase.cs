/*
 * Named published service document that gives an operation type name and a list of versioned
 * services.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [ModelInterface("Integration", "PublishedServiceBase")]
    public interface IPublishedServiceBase 
        : INamedDocument
    {
        string OperationTypeName { get; }
        IList<VersionedService> VersionedServices { get; }
    }
}
