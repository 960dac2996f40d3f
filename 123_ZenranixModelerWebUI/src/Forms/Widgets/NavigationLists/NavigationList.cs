// A navigation list widget, written from its one caller (WidgetTypeRegistry registers it among the menu widgets with its
// view NavigationListView).
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.NavigationLists
{
    [ModelClass("Forms", "NavigationList", SdkName = "Pages$NavigationList")]
    public sealed class NavigationList : ConditionallyVisibleWidget
    {
        public NavigationList(IWidgetContainer container) : base(container)
        {
        }

        public override string GetNamePrefix() => "navigationList";

        public override string GetHelpPageName() => "navigation-list";
    }
}
