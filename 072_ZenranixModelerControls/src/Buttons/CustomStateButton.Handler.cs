using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Buttons
{
    public partial class CustomStateButton
    {
        /// <summary>
        /// The platform handler of this widget (see its [Handler] attribute).
        /// </summary>
        public interface ICustomStateButtonHandler : Drawable.IHandler
        {
        }
    }
}
