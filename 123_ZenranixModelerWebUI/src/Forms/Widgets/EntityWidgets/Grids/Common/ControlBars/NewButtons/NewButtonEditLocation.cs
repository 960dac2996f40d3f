/*
 * Where a new button edits the object: inline at top, inline at bottom, or Form, labeled "In a
 * page".
 */
using System.ComponentModel;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.NewButtons
{
	public enum NewButtonEditLocation
	{
		InlineAtTop,
		InlineAtBottom,

		[Description("In a page")] Form
	}
}
