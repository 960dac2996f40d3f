/*
 * Property form for the edit button. It shows the base controls, then the default page settings,
 * then a text box with the specialization count whose "Edit..." button opens EditFormBindings.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.EditButtons {
	internal class GridEditButtonForm : GridControlBarButtonForm<GridEditButton> {
		public GridEditButtonForm(GridEditButtonView view)
			: base(view) {
		}

		protected override void CollectGeneralControls(IGroup group) {
			base.CollectGeneralControls(group);
			Element.PageSettings.CollectControls(group);
			group
				.AddTextBoxAndButton("Pages for specialization", "Edit...", () => Element.EditFormBindings())
				.Get(() => Element.FormsForSpecializationsString);
		}
	}
}
