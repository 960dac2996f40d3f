/*
 * Spinner whose handler attribute names its own handler interface, so the matching platform
 * handler is created for it.
 */
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Progress
{
    [Eto.Handler(typeof(Spinner.ISpinnerHandler))]
    public partial class Spinner : Eto.Forms.Spinner
    {
        private new ISpinnerHandler Handler => (ISpinnerHandler)base.Handler;
    }
}
