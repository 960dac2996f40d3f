/*
 * Navigation profile kinds; each device kind has an online and an offline value, and each offline
 * value directly follows its base kind.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.WebUI.Navigation
{
	public enum ProfileKind
	{
		[Description("Responsive web")] Responsive,
		[Description("Responsive web offline")] ResponsiveOffline,

		[Description("Tablet web")] Tablet,
		[Description("Tablet web offline")] TabletOffline,

		[Description("Phone web")] Phone,
		[Description("Phone web offline")] PhoneOffline
	}
}
