/*
 * Whether a group box can collapse and, if so, whether it starts expanded or collapsed.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GroupBoxes
{
	public enum GroupBoxCollapsible
	{
		No,
		[Description("Yes (start expanded)")] YesInitiallyExpanded,
		[Description("Yes (start collapsed)")] YesInitiallyCollapsed
	}
}
