/*
 * One stored WSDL document under an IWsdlDescription: its location and contents, with a localized
 * format string for each.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	[ModelInterface("WebServices", "WsdlEntry")]
	public interface IWsdlEntry : IDocumentObject<IWsdlDescription>
	{
		string Location { get; set; }

		string Contents { get; set; }

		string LocalizedLocationFormat { get; set; }

		string LocalizedContentsFormat { get; set; }
	}
}
