/*
 * Where a result goes, as labelled: import mapping, string, HTTP response, file document, or not
 * stored.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
	public enum ResultHandlingType
	{
		[Description("Apply import mapping")]
		Mapping,

		[Description("Store in a string")]
		String,

		[Description("Store in an HTTP response")]
		HttpResponse,

		[Description("Store in a file document")]
		FileDocument,

		[Description("Do not store in a variable")]
		None
	}
}
