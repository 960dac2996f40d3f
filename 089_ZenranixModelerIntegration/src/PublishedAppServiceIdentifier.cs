/*
 * Identifies a published app service document by its module and service name, adding no behavior
 * beyond the generic named document identifier it specializes.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [UINameAttribute("Published app service")]
    public class PublishedAppServiceIdentifier: NamedDocumentIdentifier<PublishedAppServiceIdentifier, PublishedAppService>
    {
      public PublishedAppServiceIdentifier(ModuleIdentifier moduleIdentifier, string providedServiceName) : base(moduleIdentifier, providedServiceName)
      {
      }
    }
}
