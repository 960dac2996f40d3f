/*
 * Shows a sidebar toggle button on the page canvas with only the shared button view behaviour and
 * adds nothing of its own.
 */
using Zenranix.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SidebarToggleButtons
{
	[UsedImplicitlyAttribute]
	internal class SidebarToggleButtonView : ButtonView<SidebarToggleButton>
	{
		public SidebarToggleButtonView(IFormsContainerView container, SidebarToggleButton widget) : base(container, widget)
		{
		}
	}
}
