/*
 * Designer view for a sign-out button. Its properties dialog is a LogoutButtonForm built on this
 * view, and everything else comes from ButtonView.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.LogoutButtons
{
    internal class LogoutButtonView : ButtonView<LogoutButton>
    {
        public LogoutButtonView(IFormsContainerView container, LogoutButton widget) : base(container, widget)
        {}

        protected override IDocumentObjectForm GetPropertiesFormObject()
        {
            return new LogoutButtonForm(this);
        }
    }
}
