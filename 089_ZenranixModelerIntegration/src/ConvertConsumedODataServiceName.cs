/*
 * A one-time conversion that goes through the modules of every type, app store modules included,
 * and calls UpdateServiceName on every consumed OData service found in them.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
	public class ConvertConsumedODataServiceName : OneTimeConversionBase
	{
		public override string Name => "ConvertConsumedODataServiceName";

		public override void Convert(IProject project)
		{
			var allODataServices = project.GetModules(ModuleTypeFilter.All, AppStoreModuleFilter.Both)
				.SelectMany(m => m.GetDocuments<ConsumedODataService>());
			foreach (var service in allODataServices)
			{
				service.UpdateServiceName();
			}
		}
	}
}
