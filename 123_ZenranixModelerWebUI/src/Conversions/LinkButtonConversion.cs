/*
 * Supplies the client action that replaces an old link button. That action is an open-link action
 * carrying the button's link type and address; any other button gets null.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.LinkButtons;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI.Conversions
{
    class LinkButtonConversion : OneToplevelButtonConversionBase
    {
        public override string Name
        {
            get { return "LinkButtonConversion"; }
        }


        protected override ClientAction GetAction(Button button)
        {
            if (button is OldLinkButton originalButton)
                return new OpenLinkClientAction(null) { LinkType = (Forms.Actions.LinkType)originalButton.LinkType, Address = originalButton.Address };

            return null;
        }
    }
}
