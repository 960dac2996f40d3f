using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Buttons
{
    public partial class HyperlinkLabel
    {
        /// <summary>
        /// The platform handler of this widget (see its [Handler] attribute).
        /// </summary>
        public interface IHyperlinkLabelHandler : Label.IHandler
        {
        }
    }
}
