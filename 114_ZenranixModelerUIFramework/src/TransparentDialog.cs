/*
 * An Eto dialog whose native implementation is created from the handler interface named in its
 * attribute.
 */
namespace Zenranix.Modeler.UIFramework {
    [Eto.Handler(typeof(TransparentDialog.ITransparentDialogHandler))]
    public partial class TransparentDialog : Eto.Forms.Dialog {
        public TransparentDialog() {

        }
    }
}
