/*
 * Model element for a synchronize button. It adds no properties and only names its client widget
 * type, help page and SDK type, passing two fixed strings and the init flag to Button.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SyncButtons
{
    [ModelClass("Forms", "SyncButton")]
    public class SyncButton : Button
    {
        public SyncButton(IWidgetContainer container, bool init = true) : base(container, "Synchronize", "Synchroniseren", init)
        {
        }

        /// <summary>
        /// Passes init false to the public constructor; it is marked as used and has no visible
        /// caller.
        /// </summary>
        [UsedImplicitly]
        protected SyncButton(IWidgetContainer container) : this(container, false) { }

        protected override string GetClientWidgetType()
        {
            return "mxui.widget.SyncButton";
        }

        public override string GetHelpPageName()
        {
            return "Sync+Button";
        }

        protected override string GetSdkTypeName()
        {
            return "Pages$SyncButton"; 
        }
    }
}
