/*
 * The state a domain model mapping wizard exposes: target module, schema, source web service and
 * options.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Integration
{
	public interface IDomainModelMappingWizard
	{
		bool CanGenerateMicroflow { get; }

		IImportMapping ImportMapping { get; }

		IModule Module { get; }

		MxXmlSchema Schema { get; }

		IImportedWebService ImportedWebService { get; }

		bool UsingXsd { get; }
	}
}
