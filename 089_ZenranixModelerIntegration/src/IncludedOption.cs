/*
 * Inclusion choices with display labels; Yes is value 0 and the default.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
	public enum IncludedOption
	{
		[Description("Yes")]
		Yes,

		[Description("Yes, if a value is passed")]
		WhenNotNull,

		[Description("No")]
		No
	}
}
