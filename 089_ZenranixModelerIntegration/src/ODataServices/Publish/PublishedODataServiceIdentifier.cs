/*
 * Identifies a published OData service document by module identifier and service name. Adds
 * nothing to its base.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish;

[UIName("Published OData")]
public class PublishedODataServiceIdentifier : NamedDocumentIdentifier<PublishedODataServiceIdentifier, PublishedODataService>
{
    public PublishedODataServiceIdentifier(ModuleIdentifier moduleIdentifier, string odataServiceName) :
        base(moduleIdentifier, odataServiceName)
    { }
}
