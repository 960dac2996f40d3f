/*
 * Lists the selectable OData versions, each with a Description text.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
	public enum PublishedODataVersion
	{
		[Description("OData 4 (recommended)")]
		OData4,

		[Description("OData 3")]
		OData3
	}
}
