/*
 * Extends the button properties form with a Yes/No "Close page" radio pair that reads and writes
 * CancelButton.ClosePage.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.CancelButtons
{
    class CancelButtonForm : ButtonForm<CancelButton>
    {
        public CancelButtonForm(CancelButtonView view)
            : base(view)
        {
        }

        protected override void CollectAdditionalButtonControls(IGroup group)
        {
            base.CollectAdditionalButtonControls(group);

            // The default comes from CancelButton.DEFAULT_CLOSE_PAGE, so it matches the model's
            // initial value.
            group.AddRadioButtonsBool(
                    "Close page",
                    "Yes",
                    "No")
                .Get(() => Element.ClosePage)
                .Set(v => Element.ClosePage = v)
                .DefaultValue(CancelButton.DEFAULT_CLOSE_PAGE);
        }
    }
}
