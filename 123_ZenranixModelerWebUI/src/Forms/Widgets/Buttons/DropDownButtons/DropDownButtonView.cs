// The canvas view of a drop-down button (see DropDownButton): the generic button view.
using Zenranix.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.DropDownButtons
{
	[UsedImplicitlyAttribute]
	internal class DropDownButtonView : ButtonView<DropDownButton>
	{
		public DropDownButtonView(IFormsContainerView container, DropDownButton widget) : base(container, widget)
		{
		}
	}
}
