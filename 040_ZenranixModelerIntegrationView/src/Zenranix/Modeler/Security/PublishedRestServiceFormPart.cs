/*
 * Access form part for published REST service documents. It passes the label "rest service" and a
 * true flag to `AccessFormPart`.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Security
{
    internal class PublishedRestServiceFormPart : AccessFormPart
    {
        public PublishedRestServiceFormPart(ModuleSecurity document, System.Collections.Generic.IEnumerable<ISecuredDocument> documents) : base(document, documents, "rest service", true)
        {
        }
    }
}
