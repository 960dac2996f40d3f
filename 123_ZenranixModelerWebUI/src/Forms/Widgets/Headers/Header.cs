// The header of a mobile layout, written from its one caller (WidgetTypeRegistry registers it among the layout widgets,
// on layouts only, with its view HeaderView).
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Headers
{
    [ModelClass("Forms", "Header", SdkName = "Pages$Header")]
    public sealed class Header : Widget
    {
        public Header(IWidgetContainer container) : base(container)
        {
        }

        public override bool HasTabIndex => false;

        public override bool IsLayoutWidget => true;

        public override string GetNamePrefix() => "header";

        public override string GetHelpPageName() => "header";
    }
}
