/*
 * Designer view for a synchronize button. It differs from ButtonView only in opening a
 * SyncButtonForm as its properties dialog.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SyncButtons
{
    internal class SyncButtonView : ButtonView<SyncButton>
    {
        public SyncButtonView(IFormsContainerView container, SyncButton widget) : base(container, widget)
        {}

        protected override IDocumentObjectForm GetPropertiesFormObject()
        {
            return new SyncButtonForm(this);
        }
    }
}
