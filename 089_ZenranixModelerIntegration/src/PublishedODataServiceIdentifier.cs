/*
 * Identifies a published OData service document by its module and name. Everything else comes from
 * the generic named-document identifier base.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [UIName("Published OData")]
    public class PublishedODataServiceIdentifier : NamedDocumentIdentifier<PublishedODataServiceIdentifier, PublishedODataService>
    {
        public PublishedODataServiceIdentifier(ModuleIdentifier moduleIdentifier, string odataServiceName) : base(moduleIdentifier, odataServiceName)
        {
        }
    }
}
