/*
 * Provides the properties form for a close page button, with nothing added to ButtonForm.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.BackButtons
{
    class BackButtonForm : ButtonForm<BackButton>
    {
        public BackButtonForm(BackButtonView view)
            : base(view)
        {
        }
    }
}
