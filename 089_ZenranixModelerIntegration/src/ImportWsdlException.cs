using System;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Thrown when a WSDL document cannot be read or compiled; the message lists what went wrong.
	/// </summary>
	public class ImportWsdlException : ApplicationException
	{
		public ImportWsdlException(string message, Exception innerException)
			: base(message, innerException) { }
	}
}
