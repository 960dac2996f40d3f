/*
 * Lists the value types a code action parameter can take. Description attributes give display
 * names for the first twelve members.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.CodeActions
{
	public enum ParameterType
	{
		[Description("String")]
		String = 0,
		[Description("Whole number")]
		Int = 1,
		[Description("Decimal number")]
		Decimal = 2,
		[Description("Boolean")]
		Bool = 3,
		[Description("MxObject")]
		MxObject = 4,
		[Description("Enumeration")]
		Enum = 5,
		[Description("MxList")]
		List = 6,
		[Description("MxType")]
		Type = 7,
		[Description("MxObject[]")]
		MxObjectArray = 8,
		[Description("DateTime")]
		DateTime = 9,
		[Description("ExternalFile")]
		ExternalFile = 10,
		[Description("Authentication Role")]
		AuthenticationRole = 11,
		/// <summary>
		/// The remaining members have no Description attribute, and IPrimitiveMicroflowObject
		/// breaks the sequence at 100.
		/// </summary>
		HttpRequestHeaderList = 12,
		HttpRequestParameterList = 13,
		HttpResponseHeaderList = 14,
		IJsonStructure = 15,
		IPrimitiveMicroflowObject = 100
	}
}
