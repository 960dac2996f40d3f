/*
 * A dialog subclass that reports false for CanBeOwner and SendAnalyticsEventOnOpen and keeps its
 * focus-on-show flag in the platform handler rather than in a field.
 */
using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Dialogs
{
    [Handler(typeof(ITransparentDialogHandler))]
    public class TransparentDialog : DialogBase
    {
        private ITransparentDialogHandler Handler => (ITransparentDialogHandler)base.Handler;

        public TransparentDialog()
        {
            // The flag goes through the handler, so it starts true unless a subclass clears it.
            FocusOnShow = true;
        }

        public override bool CanBeOwner => false;

        public override bool SendAnalyticsEventOnOpen => false;

        protected bool FocusOnShow
        {
            get => Handler.FocusOnShow;
            set => Handler.FocusOnShow = value;
        }
        public interface ITransparentDialogHandler : IDialogBaseHandler
        {
            bool FocusOnShow { get; set; }
        }
    }
}
