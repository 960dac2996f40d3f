/*
 * A named stored web service under an IWsdlDescription, listing its operations with lookup by
 * name, a Check into IProblems, and port, SOAP version and addressing settings.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[ModelInterface("WebServices", "ServiceInfo")]
	public interface IServiceInfo : IDocumentObject<IWsdlDescription>, INamedDocumentObject
	{
		ReadOnlyList<IOperationInfo> Operations { get; }

		/// <summary>
		/// Settable both as an object here and by LocationConstantId.
		/// </summary>
		IConstant LocationConstant { get; set; }

		IOperationInfo FindOperation(string operationName);

		void Check(IProblems problems);

		string Documentation { get; set; }

		string PortName { get; set; }

		string Location { get; set; }

		SoapVersion SoapVersion { get; set; }

		ConstantIdentifier LocationConstantId { get; set; }

		bool UsingAddressing { get; set; }
	}

	public enum SoapVersion
	{
		Soap11,
		Soap12
	}
}
