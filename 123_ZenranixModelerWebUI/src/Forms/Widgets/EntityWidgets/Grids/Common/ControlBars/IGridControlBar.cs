/*
 * A control bar that reaches back to its grid through Container and has a settable default button.
 */
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars
{
	public interface IGridControlBar : IControlBar, IFormsElementContainer
	{
		ControlBarItem DefaultButton { get; set; }

		IGrid Container { get; }
	}
}
