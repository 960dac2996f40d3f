/*
 * A one-time conversion that copies OldHeadersMicroflowId into ConfigurationMicroflowId for every
 * consumed OData service, app store modules included, and then calls FixIDs on each service.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Integration
{
	internal class ConvertConfigurationMicroflow : OneTimeConversionBase
	{
		public override string Name => "ConvertConfigurationMicroflow";

		public override void Convert(IProject project)
		{
			project.GetDocuments<ConsumedODataService>(ModuleTypeFilter.All, AppStoreModuleFilter.Both).ForEach(Convert);
		}
		
		private void Convert(ConsumedODataService service)
		{
			service.ConfigurationMicroflowId = service.OldHeadersMicroflowId;
			FixIDs(service);
		}
	}
}
