using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Progress
{
    public partial class Spinner
    {
        /// <summary>
        /// The platform handler of this widget (see its [Handler] attribute).
        /// </summary>
        public interface ISpinnerHandler : Eto.Forms.Spinner.IHandler
        {
        }
    }
}
