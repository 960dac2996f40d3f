/*
 * Identifies an app service action by its consumed app service's identifier and the action name,
 * and resolves it by searching that service's Actions. FromString rebuilds an identifier from
 * stored text, passing the module and consumed app service identifier types for its parent parts.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Integration.AppServices;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.AppServices
{
	public class AppServiceActionIdentifier : IdentifierWithParent<AppServiceActionIdentifier, IAppServiceAction, IConsumedAppService>
	{
		public AppServiceActionIdentifier(Identifier<IConsumedAppService> consumedAppServiceId, string name)
			: base(consumedAppServiceId, name)
		{
		}

		protected override IEnumerable<IAppServiceAction> GetObjectsInSameScope(IConsumedAppService parent)
		{
			return parent.Actions;
		}

		[FromStorage]
		public static AppServiceActionIdentifier FromString(string text)
		{
			return
				Identifier.FromString<AppServiceActionIdentifier>(text, typeof (ModuleIdentifier), typeof(ConsumedAppServiceIdentifier));
		}
	}
}
