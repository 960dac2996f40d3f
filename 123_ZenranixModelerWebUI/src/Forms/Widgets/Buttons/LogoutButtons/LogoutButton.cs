/*
 * Model element for a sign-out button. It adds no properties of its own and only supplies its
 * client widget type, help page name and SDK type name, passing two fixed strings and the init
 * flag to Button.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.LogoutButtons
{
    [ModelClass("Forms", "MobileLogoutButton")]
    [UIName("Sign out button")]
    public class LogoutButton : Button
    {
        public LogoutButton(IWidgetContainer container, bool init = true) : base(container, "Sign out", "Afmelden", init)
        {
        }

        /// <summary>
        /// Passes init false to the public constructor; it is marked as used and has no visible
        /// caller.
        /// </summary>
        [UsedImplicitly]
        protected LogoutButton(IWidgetContainer container) : this(container, false) { }

        protected override string GetClientWidgetType()
        {
            return "mxui.widget.LogoutButton";
        }

        public override string GetHelpPageName()
        {
            return "Sign+Out+Button";
        }

        protected override string GetSdkTypeName()
        {
            return "Pages$LogoutButton";
        }
    }
}
