/*
 * Property-grid form for a published app service document that adds nothing beyond the base
 * named-document form.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration.View
{
    public class PublishedAppServiceGridSpec : NamedDocumentPropertyGridForm<PublishedAppService>
    {
        public PublishedAppServiceGridSpec(PublishedAppService publishedAppService) : base(publishedAppService)
        {
        }
    }
}
