/*
 * Grid selection modes with display labels; None is the default value, and the three
 * single-selection values come before Multi and SimpleMulti.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common
{
	public enum GridSelectionMode
	{
		[Description("No selection")] None,
		[Description("Single selection")] Single,
		[Description("Single selection and maintain")] SingleAndMaintain,

		[Description("Multi-selection")] Multi,
		[Description("Simple multi-selection")] SimpleMulti
	}
}
