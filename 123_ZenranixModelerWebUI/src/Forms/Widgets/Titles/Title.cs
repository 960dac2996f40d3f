/*
 * A page title widget with conditional visibility. It takes no tab index, is not a layout widget,
 * and names "mxui.widget.Title" as its client widget type and "Page+Title" as its help page.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.Titles
{
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Utility;

    [UINameAttribute("Page title")]
    [ModelClass("Forms", "Title")]
    public class Title : ConditionallyVisibleWidget
    {
        public Title(Elements.IWidgetContainer container)
            : base(container)
        {
        }

        public override bool HasTabIndex
        {
            get
            {
                return false;
            }
        }

        public override bool IsLayoutWidget
        {
            get
            {
                return false;
            }
        }

        protected override string GetClientWidgetType()
        {
            return "mxui.widget.Title";
        }

        public override string GetHelpPageName()
        {
            return "Page+Title";
        }
    }
}
