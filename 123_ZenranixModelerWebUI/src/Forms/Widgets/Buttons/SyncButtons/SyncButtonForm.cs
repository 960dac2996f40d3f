/*
 * Property form for a synchronize button, using only the base button controls.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SyncButtons
{
    internal class SyncButtonForm : ButtonForm<SyncButton>
    {
        public SyncButtonForm(SyncButtonView view) : base(view)
        {
        }
    }
}
