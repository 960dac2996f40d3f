/*
 * How a request is built, as labelled: one export mapping, per-parameter expressions or mappings,
 * binary, a custom template, or form-data.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
	public enum RequestHandlingType
	{
		[Description("Export mapping for the entire request")]
		Mapping,

		[Description("Simple expressions for each request parameter")]
		Simple,

		[Description("Export mappings for each request parameter")]
		Advanced,

		[Description("Binary for the entire request")]
		Binary,

		[Description("Custom request template")]
		Custom,

		[Description("Form-data")]
		FormData
	}
}
