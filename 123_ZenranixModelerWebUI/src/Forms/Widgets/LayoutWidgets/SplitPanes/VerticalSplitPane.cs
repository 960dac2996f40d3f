/*
 * Model element for a split pane whose two regions sit side by side. SplitPane holds all state and
 * serialization; this type supplies only its help page name and the SDK type name written into
 * JSON output.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.SplitPanes
{
    [ModelClass("Forms", "VerticalSplitPane")]
    public sealed class VerticalSplitPane : SplitPane
    {
        public VerticalSplitPane(IWidgetContainer container) : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "vertical-split-pane";
        }

        protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
        {
            base.WriteSdkProperties(typeCache, writer, onlyPublic);
        }

        protected override string GetSdkTypeName()
        {
            return "Pages$VerticalSplitPane";
        }
    }
}
