using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
    /// <summary>
    /// A widget that shows the validation messages of the page; a sign-in button names one (by its
    /// widget name) to show its sign-in errors in.
    /// </summary>
    [ModelClass("Forms", "ValidationMessage", SdkName = "Pages$ValidationMessage")]
    public sealed class ValidationMessage : Widget
    {
        public ValidationMessage(IWidgetContainer container) : base(container)
        {
        }

        protected override string GetClientWidgetType()
        {
            return "mxui.widget.ValidationMessage";
        }
    }
}
