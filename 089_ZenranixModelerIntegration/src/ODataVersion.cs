/*
 * OData versions 2 to 4, in ascending order and value.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
	public enum ODataVersion
	{
		[Description("OData 2")]
		OData2,

		[Description("OData 3")]
		OData3,

		[Description("OData 4")]
		OData4
	}
}
