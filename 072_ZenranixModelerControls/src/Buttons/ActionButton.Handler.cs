using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Buttons
{
    public partial class ActionButton
    {
        /// <summary>
        /// The platform handler of this widget (see its [Handler] attribute).
        /// </summary>
        public interface IActionButtonHandler : CustomStateButton.ICustomStateButtonHandler
        {
        }
    }
}
