/*
 * Identifies an app service action parameter by its parent action's identifier plus its name, and
 * looks it up among that action's Parameters.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.AppServices
{
	public class AppServiceActionParameterIdentifier : IdentifierWithParent<AppServiceActionParameterIdentifier, IAppServiceActionParameter, IAppServiceAction>
	{
		public AppServiceActionParameterIdentifier(Identifier<IAppServiceAction> appServiceActionId, string name)
			: base(appServiceActionId, name)
		{
		}

		protected override IEnumerable<IAppServiceActionParameter> GetObjectsInSameScope(IAppServiceAction parent)
		{
			return parent.Parameters;
		}

		[FromStorage]
		public static new AppServiceActionParameterIdentifier FromString(string text)
		{
			// Parses stored text by passing the ancestor identifier types in order, from module
			// through consumed app service to action.
			return FromString<AppServiceActionParameterIdentifier>(text, typeof(ModuleIdentifier), typeof(ConsumedAppServiceIdentifier), typeof(AppServiceActionIdentifier));
		}
	}
}
