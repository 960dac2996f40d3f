/*
 * Identifies an app service action by name beneath its consumed app service. Names are resolved
 * among that service's actions, and the identifier can be rebuilt from stored text.
 */
namespace Zenranix.Modeler.Integration
{
    using System.Collections.Generic;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Storage;

    public class AppServiceActionIdentifier : IdentifierWithParent<AppServiceActionIdentifier, IAppServiceAction, IConsumedAppService>
    {
        public AppServiceActionIdentifier(Identifier<IConsumedAppService> consumedAppServiceId, string name) : base(consumedAppServiceId, name)
        {
        }

        protected override IEnumerable<IAppServiceAction> GetObjectsInSameScope(IConsumedAppService parent)
        {
            // Name lookup is scoped to the parent consumed service's action list.
            return parent.Actions;
        }

        [FromStorage]
        public static AppServiceActionIdentifier FromString(string text)
        {
            // The type list gives the ancestor identifier kinds, module and then consumed service,
            // that the stored text is parsed against.
            return Identifier.FromString<AppServiceActionIdentifier>(text, typeof(ModuleIdentifier), typeof(ConsumedAppServiceIdentifier));
        }
    }
}
