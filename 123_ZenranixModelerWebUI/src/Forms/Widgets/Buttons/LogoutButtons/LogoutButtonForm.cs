/*
 * Property form for a sign-out button, using only the base button controls.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.LogoutButtons
{
    internal class LogoutButtonForm : ButtonForm<LogoutButton>
    {
        public LogoutButtonForm(LogoutButtonView view) : base(view)
        {
        }
    }
}
