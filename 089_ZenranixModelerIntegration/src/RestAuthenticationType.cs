/*
 * REST authentication kinds; Microflow is labelled "Custom" and Guest has no label.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
	public enum RestAuthenticationType
	{
		[Description("Username and password")]
		Basic,

		[Description("Active session")]
		Session,

		[Description("Custom")]
		Microflow,

		Guest
	}
}
