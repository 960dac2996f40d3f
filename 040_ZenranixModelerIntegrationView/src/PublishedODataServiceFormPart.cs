/*
 * Access tab listing published OData services; it passes the module security, the services, the
 * label "odata service" and true to AccessFormPart.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Security;

namespace Zenranix.Modeler.Integration.View
{
    internal class PublishedODataServiceFormPart : AccessFormPart
    {
        public PublishedODataServiceFormPart(ModuleSecurity document, IEnumerable<ISecuredDocument> documents)
            : base(document, documents, "odata service", true)
        {
        }
    }
}
