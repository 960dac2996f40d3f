using Eto;
using Eto.Forms;
using Zenranix.Modeler.Controls.Forms;

namespace Zenranix.Modeler.Controls.TextEditors
{
    internal partial class AutoCompletionControl
    {
        /// <summary>
        /// The platform handler of the completion popup (see its [Handler] attribute).
        /// </summary>
        public interface IAutoCompletionControlHandler : TransparentForm.ITransparentFormHandler
        {
        }
    }
}
