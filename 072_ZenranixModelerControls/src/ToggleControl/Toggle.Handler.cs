using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.ToggleControl
{
    public sealed partial class Toggle
    {
        /// <summary>
        /// The platform handler of this widget (see its [Handler] attribute).
        /// </summary>
        public interface IToggleHandler : Drawable.IHandler
        {
        }
    }
}
