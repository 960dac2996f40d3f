/*
 * Property form for the delete button; it adds no controls beyond the shared control-bar button
 * form.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ControlBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.DeleteButtons {
	internal class GridDeleteButtonForm : GridControlBarButtonForm<GridDeleteButton> {
		public GridDeleteButtonForm(GridDeleteButtonView view)
			: base(view) {
		}
	}
}
