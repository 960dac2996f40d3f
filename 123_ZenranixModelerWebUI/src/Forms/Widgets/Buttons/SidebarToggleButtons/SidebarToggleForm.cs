/*
 * The properties form for the sidebar toggle button, with the same controls as ButtonForm.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SidebarToggleButtons {
	internal class SidebarToggleForm : ButtonForm<SidebarToggleButton> {
		public SidebarToggleForm( ButtonView<SidebarToggleButton> view ) : base( view ) {}
	}
}
