/*
 * Builds service definitions from versioned services, and WSDL descriptions from WSDL text.
 */
namespace Zenranix.Modeler.Integration
{
	public interface IMsdBuilder
	{
		IWsdlDescription BuildWsdlDescription(Msd container, string wsdl);

		Msd Build(VersionedService versionedService);
	}
}
