/*
 * Editor view of the delete button; its only addition is supplying GridDeleteButtonForm as the
 * properties form.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.DeleteButtons {
	internal class GridDeleteButtonView : GridControlBarButtonView<GridDeleteButton> {
		public GridDeleteButtonView(GridControlBarView container, GridDeleteButton element)
			: base(container, element) {
		}

		protected override IDocumentObjectForm GetPropertiesFormObject() {
			return new GridDeleteButtonForm(this);
		}

	}
}
