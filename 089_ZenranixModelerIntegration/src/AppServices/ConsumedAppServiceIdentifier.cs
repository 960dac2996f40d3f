/*
 * Binds a module identifier and a constant name to identify consumed app service documents within
 * a module.
 */
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration.AppServices
{
    public class ConsumedAppServiceIdentifier : NamedDocumentIdentifier<ConsumedAppServiceIdentifier, IConsumedAppService>
    {
        public ConsumedAppServiceIdentifier(ModuleIdentifier moduleId, string constantName)
            : base(moduleId, constantName)
        {
        }
    }
}
