/*
 * Maps old logout buttons to a sign-out client action and returns null for every other button. The
 * button conversion base this class derives from consumes the result.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.LogoutButtons;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI.Conversions
{
    class LogoutButtonConversion : OneToplevelButtonConversionBase
    {
        public override string Name
        {
            get { return "LogoutButtonConversion"; }
        }


        protected override ClientAction GetAction(Button button)
        {
            return button is OldLogoutButton ? new SignOutClientAction(null) : null;
        }
    }
}
