/*
 * SOAP binding styles; Rpc is value 0, the default.
 */
namespace Zenranix.Modeler.Integration
{
	public enum SoapStyle
	{
		Rpc,
		Document
	}
}
