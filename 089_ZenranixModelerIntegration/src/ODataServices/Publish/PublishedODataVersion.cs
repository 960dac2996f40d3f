/*
 * OData versions a service can be published in; OData4 is value 0, the default.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	public enum PublishedODataVersion
	{
		[Description("OData 4 (recommended)")]
		OData4,

		[Description("OData 3 (deprecated)")]
		OData3
	}
}
