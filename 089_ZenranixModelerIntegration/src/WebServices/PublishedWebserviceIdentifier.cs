/*
 * Identifies a published web service document by module identifier and name, passing both
 * unchanged to the generic named-document identifier base, with no logic of its own.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.WebServices
{
    [UIName("Published web service")]
    public class PublishedWebServiceIdentifier : NamedDocumentIdentifier<PublishedWebServiceIdentifier, PublishedWebService>
    {
        public PublishedWebServiceIdentifier(ModuleIdentifier moduleIdentifier, string providedServiceName)
            : base(moduleIdentifier, providedServiceName)
        {
        }
    }
}
