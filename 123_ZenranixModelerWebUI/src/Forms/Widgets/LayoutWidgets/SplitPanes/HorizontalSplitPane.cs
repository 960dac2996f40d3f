/*
 * Model element for a split pane whose two regions are stacked. SplitPane holds all state and
 * serialization; this type adds only its help page name and the SDK type name written into JSON
 * output.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.SplitPanes
{
    [ModelClass("Forms", "HorizontalSplitPane")]
    public sealed class HorizontalSplitPane : SplitPane
    {
        public HorizontalSplitPane(Elements.IWidgetContainer container) : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "horizontal-split-pane";
        }

        protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
        {
            base.WriteSdkProperties(typeCache, writer, onlyPublic);
        }

        protected override string GetSdkTypeName()
        {
            return "Pages$HorizontalSplitPane";
        }
    }
}
