// A drop-down button, written from its one caller (WidgetTypeRegistry registers it among the buttons, made as the other
// buttons are with init set, with its view DropDownButtonView).
using Zenranix.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.DropDownButtons
{
    [ModelClass("Forms", "DropDownButton", SdkName = "Pages$DropDownButton")]
    public class DropDownButton : Button
    {
        public DropDownButton(IWidgetContainer container, bool init = true) : base(container, "", "", init)
        {
        }

        [UsedImplicitly]
        protected DropDownButton(IWidgetContainer container) : this(container, false) { }
    }
}
