/*
 * A one-time project conversion that calls UpdateServiceName on every consumed OData service
 * document the project returns. The service name is then brought up to date wherever these
 * documents are stored. Name is the key the conversion is known by.
 */
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.Conversions
{
	public class ConvertConsumedODataServiceName : OneTimeConversionBase
	{
		public override string Name => "ConvertConsumedODataServiceName";

		public override void Convert(IProject project)
		{
			foreach (ConsumedODataService item in project.GetDocuments<ConsumedODataService>(false, true))
			{
				item.UpdateServiceName();
			}
		}
	}
}
