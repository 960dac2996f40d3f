/*
 * Identifies a parameter by name beneath its app service action. This is one level deeper than the
 * action identifier and follows the same lookup and stored-text parsing pattern.
 */
namespace Zenranix.Modeler.Integration
{
    using System.Collections.Generic;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Storage;

    public class AppServiceActionParameterIdentifier : IdentifierWithParent<AppServiceActionParameterIdentifier, AppServiceActionParameter, IAppServiceAction>
    {
        public AppServiceActionParameterIdentifier(AppServiceActionIdentifier appServiceActionId, string name) : base(appServiceActionId, name)
        {
        }

        protected override IEnumerable<AppServiceActionParameter> GetObjectsInSameScope(IAppServiceAction parent)
        {
            // Lookup is scoped to the owning action's parameter list.
            return parent.Parameters;
        }

        [FromStorage]
        public static AppServiceActionParameterIdentifier FromString(string text)
        {
            // The chain adds the action identifier after module and consumed service, one type for
            // each of the three ancestor levels above a parameter.
            return Identifier.FromString<AppServiceActionParameterIdentifier>(text, typeof(ModuleIdentifier), typeof(ConsumedAppServiceIdentifier), typeof(AppServiceActionIdentifier));
        }
    }
}
