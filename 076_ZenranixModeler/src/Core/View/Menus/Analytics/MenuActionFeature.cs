/*
 * Menu features for analytics, each with a snake_case Description string.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Core.View.Menus.Analytics
{
	public enum MenuActionFeature
	{
		[Description("app_switcher")]
		AppSwitcher,

		[Description("user_profile")]
		UserProfile
	}
}
