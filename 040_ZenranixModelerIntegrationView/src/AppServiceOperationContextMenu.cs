/*
 * Supplies the app-service wording for the versioned-service operation context menu: the category,
 * the operation descriptions, and a service name built from the version and its container.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	internal class AppServiceOperationContextMenu : VersionedServiceOperationContextMenu<PublishedAppService>
	{
		protected override string Category
		{
			get { return "app services"; }
		}

		protected override string OperationTypeDescription
		{
			get { return "app service action"; }
		}

		protected override string AnOperationTypeDescription
		{
			get { return "an " + OperationTypeDescription; }
		}

		protected override string GetServiceName(PublishedOperation operation)
		{
			// For version 3 of a container named Orders, this yields "version 3 of Orders".
			return "version " + operation.VersionedService.Version + " of " + operation.VersionedService.Container.Name;
		}
	}
}
